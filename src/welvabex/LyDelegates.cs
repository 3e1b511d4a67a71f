using UnityEngine;

namespace welvabex
{
	/** 视频关闭回调接口 */
	public delegate void OnAdClosedCallback (bool isReward);
	
}
