/*
 * Spins the object about world up at m_rotateSpeed degrees per second, scaled by frame time.
 */
using UnityEngine;
namespace DynamicShadowProjector.Sample
{
	public class Rotate : MonoBehaviour
	{
		#region properties
		public float m_rotateSpeed = 90.0f;
		#endregion //properties

		#region unity
		void Update ()
		{
			transform.rotation = (Quaternion.AngleAxis(m_rotateSpeed * Time.deltaTime, Vector3.up) * transform.rotation);
		}
		#endregion //unity
	}
}
