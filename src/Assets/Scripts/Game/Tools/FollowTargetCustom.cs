/*
 * Keeps a UI progress bar over a world object each frame. It projects the target through the
 * vehicle camera's Camera and maps the screen point into UI root coordinates. The bar and its
 * children are hidden when the target is off screen or behind the camera.
 */
using EVP;
using UnityEngine;

namespace Assets.Scripts.Game.Tools
{
	public class FollowTargetCustom : MonoBehaviour
	{
		public Transform target;
		public Vector2 offset;

		private UIProgressBar _uiProgressBar;
		private float _width;
		private float _height;
		private Camera _camera;

		void Start()
		{
			_uiProgressBar = GetComponent<UIProgressBar>();
			_width = Screen.width;
			_height = Screen.height;
			_camera = FindObjectOfType<VehicleCameraController>().GetComponent<Camera>();
		}

		void Update()
		{
			if (target != null && _uiProgressBar != null)
			{
				float realScreenRateW = _width / _height;

				var screenPoint = _camera.WorldToScreenPoint(target.transform.position);

				if (screenPoint.x < 0 || screenPoint.y < 0 || screenPoint.x > _width || screenPoint.y > _height || screenPoint.z < 0)
				{
					_uiProgressBar.alpha = 0;
					ChildSetActive(false);
					return;
				}

				_uiProgressBar.alpha = 1f;
				ChildSetActive(true);

				float percX = screenPoint.x / _width;
				float percY = screenPoint.y / _height;

				float srcHeight = UIRoot.list[0].activeHeight / 2f;
				float srcWidth = srcHeight * realScreenRateW;
				// For example, a 1920x1080 screen with an active height of 720 gives a half-height
				// of 360 and a half-width of 640. A target at screen point (1440, 270) then lands
				// at (320, -180), before the offset is added.
				Vector2 pos = new Vector2(Mathf.Lerp(-srcWidth, srcWidth, percX), Mathf.Lerp(-srcHeight, srcHeight, percY));
				pos += offset;

				transform.localPosition = pos;
			}
		}

		private void ChildSetActive(bool flag)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(flag);
			}
		}
	}
}
