/*
 * Pools instances of one prefab using two doubly linked lists of Work nodes. Active nodes run from
 * top (newest) to last (oldest), and released nodes sit in the empty list. createObject reuses the
 * head of empty or instantiates a new node, then pushes it onto top. dispose unlinks a node from
 * the active list and pushes it onto empty. count tracks active nodes only.
 */
using UnityEngine;

namespace app
{
	public class ObjectPool
	{
		public class Work:DisposableWork
		{						
			public Work next{get;set;}
			public Work prev{get;set;}
			
			public PooledObject behavior{get;set;}				
			public ObjectPool disposer{get;set;}
			public void dispose()
			{
				// isDisposed starts true and is cleared by createObject, so a repeated dispose
				// only logs.
				if(isDisposed)
				{
					Debug.Log("解放済み");
					return;
				}
				disposer.dispose(this);
			}	
			public bool isDisposed {get;set;} = true;
		}	
		
		private Work empty{get;set;}
		
		private Work top{get;set;}
		
		private Work last{get;set;}
		
		private PooledObject prefab{get;set;}
		private Transform emptyParent{get;set;}

		public int count{get;private set;}
		
		public ObjectPool(PooledObject _prefab, Transform parent)
		{
			prefab = _prefab;
			emptyParent=  parent;
		}
		
		public void disposeAll(bool callFunc=false)
		{
			// next is saved first because disposing relinks the node into the free list.
			for(var work = top; work != null;)
			{
				var tmp = work.next;				
				if(callFunc)work.behavior?.dispose();
				else dispose(work);
				work = tmp;
			}
		}
		
		public void dispose(DisposableWork work)
		{
			// The cast throws for any other DisposableWork type, while a null argument returns
			// early.
			var wk = (Work)work;
			if(wk == null)return;
	
			wk.isDisposed = true;
		
			wk.behavior.gameObject.SetActive(false);

			if(wk == last)last = wk.prev;
			if(wk == top)
			{
				top = wk.next;
				if(top != null)
				{
					top.prev = null;
				}
			}
			else
			{
				if(wk.next != null)wk.next.prev = wk.prev;
				if(wk.prev != null)wk.prev.next = wk.next;
			}

			if(empty == null)
			{
				empty = wk;
				wk.next = null;
				wk.prev = null;
			}
			else
			{
				empty.prev = wk;
				wk.next = empty;
				empty = wk;
			}
			count--;
		}
		

		public T request<T>(Transform owner) where T:PooledObject
		{
			return (T)createObject(owner);
		}
		public T requestLast<T>(Transform owner) where T:PooledObject
		{
			// Releases the oldest active object first, so its node becomes the head of empty and
			// is reused at once.
			last?.dispose();

			return (T)createObject(owner);
		}

		
		public PooledObject createObject(Transform owner)
		{
			if(empty == null)
			{
				var wk = new Work();
				wk.behavior = Object.Instantiate(prefab);
				if(top == null)
				{
					top = wk;
					last = wk;
				}
				else
				{
					top.prev = wk;
					wk.next = top;
					top = wk;
				}
				wk.disposer = this;
				wk.behavior.transform.SetParent(owner);
				wk.behavior.gameObject.SetActive(true);
				// Only new nodes set behavior.work here; reused nodes keep the link set at their
				// creation.
				wk.behavior.work = wk;
				wk.behavior.initialize();
				wk.isDisposed = false;
				count++;
				return wk.behavior;
			}
			var w = empty;
			if(empty.next == null)
			{
				empty = null;
			}
			else
			{
				empty = empty.next;
				empty.prev = null;
			}

			if(top == null)
			{
				top = w;
				last = w;
				top.next = null;
				top.prev = null;
			}
			else
			{
				top.prev = w;
				w.next = top;
				top =w ;
			}
			w.behavior.transform.SetParent(owner);
			w.behavior.gameObject.SetActive(true);
			w.behavior.initialize();
			w.isDisposed = false;
			count++;
			return w.behavior;
		}
	}
}
