/*
 * Dispatches to one action per state value. convert maps a state to an array slot, set picks that
 * slot and resets rno to 0, and update calls the slot's action on each call.
 */
using System;
using UnityEngine;

namespace app
{
	public class RoutineContainer<T> where T:struct
	{
		private Action[] routines{get;set;}	
		public T current {get;private set;}
		private int currentIndex {get;set;}
		public Func<T,int> convert{get;set;}
		public RoutineContainer(int size,Func<T,int> f)
		{
			routines = new Action[size];
			convert=f;
		}
		
		public void add(T t, Action routine)
		{
			routines[convert(t)] = routine;			
		}
		
		public void set(T t)
		{
			current = t;
			currentIndex = convert(current);
			rno = 0;
		}
		
		public int rno{get;set;}
		
		public void update()
		{
			if(routines[currentIndex] != null)
			{
				routines[currentIndex]();
			}
			else
			{
				Debug.Log("Undefined routine "  + current + "/" + currentIndex);
			}
		}
	}
}
