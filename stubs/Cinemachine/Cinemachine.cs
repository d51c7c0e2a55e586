// Stand-in for Cinemachine's virtual camera: holds the lens settings the game sets.
using System;
using UnityEngine;

namespace Cinemachine
{
	[Serializable]
	public struct LensSettings
	{
		public float OrthographicSize;
	}

	public class CinemachineVirtualCamera : MonoBehaviour
	{
		public LensSettings m_Lens = new LensSettings { OrthographicSize = 5f };
	}
}
