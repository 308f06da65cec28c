/*
 * Base for objects held by ObjectPool; work links to the pool node and stays null outside a pool.
 */
using UnityEngine;

namespace app
{
	public class PooledObject:MonoBehaviour
	{
		public DisposableWork work{get;set;}
		
		public virtual bool dispose()
		{
			if(work != null)
			{
				work.dispose();
				return true;
			}
			return false;
		}
		public virtual void initialize(){}
		public bool isPooled=>work != null;
		public bool isDisposed=>isPooled && work.isDisposed;
	}	
}
