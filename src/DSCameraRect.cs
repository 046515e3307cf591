/*
 * Fits this camera's viewport to a 640 by 960 aspect by shrinking the wider axis and centring it,
 * leaving bars on both sides.
 */
using UnityEngine;

public class DSCameraRect : MonoBehaviour {
	
	void Awake() {
        Camera cam = GetComponent<Camera>();
		
		float screenscale = Screen.width / 640.0f;
		float cameraheightscale = Screen.height / 960.0f;
		
		if( screenscale > cameraheightscale ) {
			// 좌우로 흘러넘칠경우 스케일 조정
			float deltaWidth = (screenscale - cameraheightscale) * 0.5f / screenscale;
			cam.rect = new Rect( Screen.width * deltaWidth / Screen.width + cam.rect.x * (1.0f - 2.0f * deltaWidth), cam.rect.y, cam.rect.width * (1.0f - 2.0f * deltaWidth), cam.rect.height);
		} else if( screenscale < cameraheightscale ) {
			// 상하로 흘러넘칠경우 스케일 조정
			float deltaHeight = (cameraheightscale - screenscale) * 0.5f / cameraheightscale;
			cam.rect = new Rect( cam.rect.x, Screen.height * deltaHeight/ Screen.height + cam.rect.y * (1.0f - 2.0f * deltaHeight), cam.rect.width, cam.rect.height * (1.0f - 2.0f * deltaHeight) );
		}
	}
}
