/*
 * Holds named properties in a Hashtable that GET reads, with a fallback default, and SET writes,
 * notifying listeners of any change. Every listener receives every change event; the event name
 * given at registration only forms part of the dictionary key. fromObject copies values into this
 * object from a plain object or from another DependencyObject's property table.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using obtarix.framework.utils;
namespace obtarix.framework.data {

	/**
	 * 依赖对象
	 */
	public class DependencyObject {
		
		/// <summary>
		/// This counter is appended to listener keys so the same event name can be registered
		/// repeatedly, for example as "change0" and then "change1".
		/// </summary>
		protected int step;
		
		protected Hashtable prop = new Hashtable();
		
		protected Dictionary<string,Delegate> listeners = new Dictionary<string,Delegate>();	
		
		public DependencyObject ()
		{

		}
		
		public void fromObject(object o) {
           ObjectUtils.copyValues(o is DependencyObject ? ((DependencyObject)o).prop : o,this);
		}
		
		/// <summary>
		/// The default is returned only when the key is absent; a key stored with a null value
		/// returns null.
		/// </summary>
		protected object GET(string key, object v = null) {
			if (prop.ContainsKey (key)) {
				return prop[key];
			}
			return v;
		}
		
		protected bool SET(string key, object v) {
			
			object oldv ;
			if(prop.ContainsKey(key)) {
				oldv = prop[key];
				prop[key] = v;
			} else {
				oldv = null;
				prop.Add(key,v);
			}
			
			// The check compares object references, so two separately boxed ints with the same
			// value count as a change, and SET then returns true.
			if(v!=oldv) {
			DependencyPropertyChangeEvent e = new DependencyPropertyChangeEvent(key,oldv,v);
			e.currentTarget = this;
		
			// Listeners are copied to an array before they are called, so a callback that adds or
			// removes listeners does not break this loop.
			Delegate[] ds = new Delegate[listeners.Count];
			listeners.Values.CopyTo(ds,0);
			for(int i = 0;i<ds.Length;i++) {
			   EventCallback eb = ds[i] as EventCallback;
			   eb(e);
			}
		
			return true;
			}
			return false;
		}
		
		public override string ToString ()
		{
			return GetType().ToString() + ":"+MiniJSON.jsonEncode(prop);
		}
		
		public void addEventListener(string EventName,EventCallback callback) {
			// A callback that is already registered under any event name is ignored, and step is
			// not advanced.
			if(!listeners.ContainsValue(callback)) {
				listeners.Add(EventName+step,callback);
				step++;
			}
		}
		
		public void removeEventListener(string EventName,EventCallback callback) {
			// The first entry holding the callback is removed, whatever its event name; the break
			// stops the foreach before it resumes on the changed dictionary.
			foreach( KeyValuePair<string,Delegate> pair in listeners) {
				if(pair.Value == callback) {
					listeners.Remove(pair.Key);
					break;
				}
			}
		}
	}
}
