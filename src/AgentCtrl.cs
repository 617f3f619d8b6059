/*
 * Turns a JSON reply into a shuffled list of AgentInfo records. AnalyzeJson decodes the text with
 * MiniJSON through AgentInfoList and reads each entry of its "list" array into a new AgentInfo.
 * The records are collected in one static list that each call clears and refills, so all callers
 * share the same list instance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AgentCtrl {

	/// <summary>
	/// Shared by every call: AnalyzeJson returns this list itself, so a later call empties and
	/// refills the list that earlier callers hold.
	/// </summary>
	private static List<AgentInfo> _agentInfosList = new List<AgentInfo>();

	public static List<AgentInfo> AnalyzeJson(string json){

		if(_agentInfosList.Count>0){
			_agentInfosList.Clear();
		}

		// Null when the text is empty, is not a JSON object, or has no "list" array; in that case
		// the emptied list is returned.
		ArrayList arrList = AgentInfoList(json);

		if(null!=arrList){

			for(int i = 0;i<arrList.Count;++i){
				Hashtable table = arrList[i] as Hashtable;
				AgentInfo agentInfo = new AgentInfo();
				// These six keys are read with ToString, so each must be present and non-null; the
				// later fields go through Convert.ToString, which yields an empty string for null.
				agentInfo.Uid = table["uid"].ToString();
				agentInfo.Agent = table["agent"].ToString();
				agentInfo.Region = table["region"].ToString();
				agentInfo.Phone = table["phone"].ToString();
				agentInfo.Msnqq = table["msnqq"].ToString();
				agentInfo.Rid = table["rid"].ToString();
				//info\ads\bank\nickname\username
				agentInfo.Info = Convert.ToString(table["info"]);
				agentInfo.Ads = Convert.ToString(table["ads"]);
				// An entry with no bank value is skipped entirely and never added to the list.
				if (!table.ContainsKey("bank") || table["bank"] == null)
					continue;
				agentInfo.Bank = table["bank"].ToString();
				agentInfo.Nickname = Convert.ToString(table["nickname"]);
				agentInfo.Username = Convert.ToString(table["username"]);

				// Inserting at a random index shuffles the order. With the int overload the upper
				// bound is exclusive, so with 3 items already held the new one lands at index 0 or
				// 1.
				_agentInfosList.Insert(UnityEngine.Random.Range(0,_agentInfosList.Count-1),agentInfo);

			}
		}
		return _agentInfosList;
	}

	/// <summary>
	/// Returns the array under the "list" key of the decoded top-level object, or null when the
	/// text is empty or the decoded value is not an object.
	/// </summary>
	private static ArrayList AgentInfoList(string json){
		if(!string.IsNullOrEmpty(json)){
			Hashtable table = MiniJSON.jsonDecode(json) as Hashtable;
			if(null!=table){
				return table["list"] as ArrayList;
			}
		}
		return null;
	}


}
/// <summary>
/// Plain holder for one agent record's string fields, filled by AgentCtrl.AnalyzeJson.
/// </summary>
public class AgentInfo {

	#region Private
	private string _uid;
	private string _agent;
	private string _region;
	private string _phone;
	private string _msnqq;
	private string _rid;
	private string _info;
	private string _ads;
	private string _bank;//银行账户
	private string _nickname;
	private string _username;

	#endregion

	#region Public
	public string Uid {
		get {
			return _uid;
		}
		set {
			_uid = value;
		}
	}

	public string Agent {
		get {
			return _agent;
		}
		set {
			_agent = value;
		}
	}

	public string Region {
		get {
			return _region;
		}
		set {
			_region = value;
		}
	}

	public string Phone {
		get {
			return _phone;
		}
		set {
			_phone = value;
		}
	}

	public string Msnqq {
		get {
			return _msnqq;
		}
		set {
			_msnqq = value;
		}
	}

	public string Rid {
		get {
			return _rid;
		}
		set {
			_rid = value;
		}
	}

	public string Info {
		get {
			return _info;
		}
		set {
			_info = value;
		}
	}

	public string Ads {
		get {
			return _ads;
		}
		set {
			_ads = value;
		}
	}

	public string Bank {
		get {
			return _bank;
		}
		set {
			_bank = value;
		}
	}

	public string Nickname {
		get {
			return _nickname;
		}
		set {
			_nickname = value;
		}
	}

	public string Username {
		get {
			return _username;
		}
		set {
			_username = value;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[AgentInfo: _uid={0}, _agent={1}, _region={2}, _phone={3}, _msnqq={4}, _rid={5}, _info={6}, _ads={7}, _bank={8}, _nickname={9}, _username={10}]", _uid, _agent, _region, _phone, _msnqq, _rid, _info, _ads, _bank, _nickname, _username);
	}
	#endregion
}
