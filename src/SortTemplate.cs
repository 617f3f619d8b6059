/*
 * Compares two objects by a public instance property named at construction and read through
 * reflection. This lets a List be sorted by any such property, in either direction.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

public class SortTemplate<T> : IComparer<T>
{
	private Type type;						//类型
	private SortOrder info;					//排序类型
	
	public SortTemplate(Type type, string name, SortOrder.Direction direction) {
		this.type = type;
		info.name = name;
		if(direction != SortOrder.Direction.ASC)
			info.direction = direction;
	}
	
	public SortTemplate(string className, string name, SortOrder.Direction direction) {
		try {
			type = Type.GetType(className, true);
			info.name = name;
			info.direction = direction;
		} catch (Exception err) {
			throw new Exception(err.Message);
		}
	}
	
	public SortTemplate(T t, string name, SortOrder.Direction direction) {
		type = t.GetType();
		info.name = name;
		info.direction = direction;
	}
	
	int IComparer<T>.Compare(T t1, T t2) {
		
		// Both values are read through the same property getter, and InvokeMember throws if no
		// property has that name.
		object val1 = type.InvokeMember(info.name, BindingFlags.Public| BindingFlags.Instance | BindingFlags.GetProperty, null, t1, null);
		object val2 = type.InvokeMember(info.name, BindingFlags.Public| BindingFlags.Instance | BindingFlags.GetProperty, null, t2, null);
		
		// Any direction other than ASC swaps the operands, which reverses the order.
		if(info.direction != SortOrder.Direction.ASC)
			Swap(ref val1, ref val2);
		
		// CaseInsensitiveComparer orders strings without regard to case and orders other values
		// through IComparable.
		return new System.Collections.CaseInsensitiveComparer().Compare(val1, val2);
	}
	
	private void Swap(ref object x, ref object y) {
		
		object temp = null;
		temp = x;
		x = y;
		y = temp;
	}
}
