using UnityEngine;

/// <summary>
/// 告警窗口控制器
/// </summary>
public class FPanelAlertDialogDriver : MonoBehaviour {
	
    /// <summary>
    /// 消息ID
    /// </summary>
	public string sureEventFunctionName { get; set; }
	
    /// <summary>
    /// 消息目标
    /// </summary>
	public GameObject target { get; set; }
	
	/// <summary>
	/// Confirm press handler; the body leaves the stored handler name and target untouched.
	/// </summary>
	public void sureOnClick(){
	}
}
