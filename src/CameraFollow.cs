using UnityEngine;

public class CameraFollow : MonoBehaviour
{

	
		public float camdistintro;
		public float camIntroDistMax = 40.0f; // Distance the camera is to the car
	
		public Transform target;
		public Car carTarget;

		public bool GTA_cam;	// GTA style camera?
		public float GTA_cam_height = 20;	// Camera height for GTA views

		protected float cameraRotateing;
		
		public float distance = 7.0f;
		float dist2 = 7.0f;			// Private vairively to hold distance value when camera type changes.
		public float MinDistance = 5.0f;
		public float MaxDistance = 20.0f;
		public float DistanceIncrements = 0.1f;
		public float height = 2.0f;
		
		public float MinHeight = 2.0f;
		public float MaxHeight = 10.0f;
		public float HeightIncrements = 0.5f;
		
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
	
		public float targetHeight = 1.5f;
	
		
		// Use this for initialization
		void Start () {
		
			// The camera starts in intro mode and stays there until introCameraView is cleared.
			Globals.introCameraView = true;	// Yeah, I know. We're still in the menus.
			
		}
		
		void LateUpdate () {
		
	
	            // Top-down view whose height grows with speed. For example, GTA_cam_height 20 and
	            // spdDisp 40 give 40 units above the target.
	            if (GTA_cam){	// Camera type in menu option
				
					if(carTarget)
						dist2 = GTA_cam_height + carTarget.spdDisp/2;
	
	                // Early out if we don't have a target
	                if (!target) return;
	                transform.position = new Vector3(target.position.x, target.position.y + dist2,target.position.z);
					transform.eulerAngles = new Vector3(90, 0, 0);

	            }else if(Globals.introCameraView){	// Camera intro
				
					// While nearer than camIntroDistMax, the camera backs away along its own back
					// axis at about 0.7 units per second and keeps the car framed.
					if (Vector3.Distance(transform.position, target.position) < camIntroDistMax)
					{
						// Move the camera towards the target
						transform.position = transform.TransformPoint(Vector3.back * Time.deltaTime * 0.7f);// See how it looks
						transform.LookAt(target);
					}
					
					// Any key starts the countdown unless the buy-slow-motion button is held. The
					// engine loop expects at least 5 players in RaceData.
					if(Input.anyKeyDown && !GameObject.Find("GUI camera").GetComponent<InGameMenu>().ButtonBuySlowMoDown) // Key press signifies game start (fix problem of pressing buy slow mo leading to unwanted race start)
					{
						// Start countdown
						GameObject.Find("GUI camera").GetComponent<PauseRestart>().startCountDown();
						// Start the engines (sounds)
						for(int i = 0; i < 5; i ++)
							GameObject.Find("WaypointMaster").GetComponent<RaceData>().players[i].startEngine();

					}
					
			
				}else{	// Race play cam
				
					// Chase distance grows with speed. For example, distance 7 and spdDisp 80 give
					// 9.
					if(carTarget)
						dist2 = distance + carTarget.spdDisp/40;
	
	                // Early out if we don't have a target
	                if (!target) return;
	                
					float wantedRotationAngle = target.eulerAngles.y;
					float wantedHeight = target.position.y + height;
					
					float currentRotationAngle = transform.eulerAngles.y;
					float currentHeight = transform.position.y;
					
					// Edit for when finished
					if(Globals.playerFinished == true) {
						wantedRotationAngle = target.eulerAngles.y + cameraRotateing;
						wantedHeight = target.position.y + height*2;
						cameraRotateing += Time.deltaTime*50f;
					}
					
					
					
					// Each frame closes a share of the gap equal to damping times deltaTime; 3 ×
					// 0.02 moves 6% of the way. LerpAngle turns the short way across 0/360.
					currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
					currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
					
					
					Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
					
					// The offset follows the target's yaw only, so pitch and roll never tilt the
					// camera. The height is then replaced by the damped value.
					transform.position = target.position;
					transform.position -= currentRotation * Vector3.forward * dist2;
					transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
					Vector3 lookAtV = target.position;
					// Aims at a point targetHeight above the target's pivot rather than at the
					// pivot itself.
					lookAtV.y +=targetHeight;
					
					transform.LookAt(lookAtV);
			}

			


			
		}
		
	}
