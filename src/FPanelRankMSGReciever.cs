using System.Collections;

/// <summary>
/// Builds world ranking rows by level or by gold into a grid. Each row is an FPanelFriendItemValue
/// of type Player that passes its data to _friendInfo when clicked. Each handler acts only while
/// its checkbox is checked or when the object has no UICheckbox. It then destroys the rows tracked
/// in prefabsList and creates new ones from FPanelData.worldRankLevel or
/// FPanelData.worldRanksGolds.
/// </summary>
public class FPanelRankMSGReciever: UnityEngine.MonoBehaviour
{
		public UnityEngine.GameObject FPanelFriendPrefab;
		public UIGrid FPanelListViewGrid;

		public UnityEngine.GameObject CheckboxLevel;
		public UnityEngine.GameObject CheckboxGolds;
		private ArrayList prefabsList = new ArrayList();

		public UnityEngine.GameObject _friendInfo;
		
		public void OnMyFRLevelChecked()
		{
				UICheckbox ckbox = CheckboxLevel.GetComponent<UICheckbox>();
				// A missing UICheckbox is treated as checked, so the list is still rebuilt.
				if (ckbox != null && !ckbox.isChecked) {
						return;
				} else {
						UnityEngine.Debug.Log("level is checked ");
						cleanData();
						genGridView(FPanelData.worldRankLevel, FPanelData.worldRankLevel.Count);
				}
		}

		public void OnMyFRGoldsChecked()
		{
				UICheckbox ckbox = CheckboxGolds.GetComponent<UICheckbox>();
				if (ckbox != null && !ckbox.isChecked) {
						return;
				} else {
						UnityEngine.Debug.Log("golds is checked ");
						cleanData();
						genGridView(FPanelData.worldRanksGolds, FPanelData.worldRanksGolds.Count);
				}
		}

		private void genGridView(ArrayList friends, int len)
		{
				for(int i = 0; i < len; i ++){
						UnityEngine.GameObject tmp = Instantiate(FPanelFriendPrefab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
						prefabsList.Add(tmp);
						
						GardeVio.PelteNo.FriendInfo tempF = (GardeVio.PelteNo.FriendInfo)friends[i];
						
						FPanelFriendItemValue fpValue = tmp.GetComponent<FPanelFriendItemValue>();
						if(fpValue != null){
								// friendType is set before FInfo because that setter branches on
								// it to pick the avatar URL and uid.
								fpValue.friendType = FPanelFriendItemValue.FriendType.Player;
								fpValue.FriendInfo = _friendInfo;
								fpValue.FInfo = tempF;
						}else{
								UnityEngine.Debug.Log("FPvalue is null ");
						}
						UICheckbox gl = tmp.GetComponent<UICheckbox>();
					
						UnityEngine.Object.Destroy(tmp.GetComponent<UIPanel>());
						gl.radioButtonRoot = FPanelListViewGrid.transform;
						gl.transform.parent = FPanelListViewGrid.transform;
						tmp.transform.localScale = new UnityEngine.Vector3(1,1,1) ;
						
						// Rows are spaced 88 units downward at z = -1, so the fourth row (i = 3)
						// sits at y = -264.
						tmp.transform.localPosition = new UnityEngine.Vector3(0, -88 * i, -1);
				}
		}

		private void cleanData()
		{
				foreach (UnityEngine.GameObject tmp1 in prefabsList) {
						// Destroy is deferred to the end of the frame, so the old rows still exist
						// while the new ones are created.
						UnityEngine.Object.Destroy(tmp1);
				}
				prefabsList.Clear();
				UnityEngine.Debug.Log("FPanelRefresh.OnActivate");
		}
}
