/*
 * Contract for pooled work that can be disposed and reports whether it is.
 */
namespace app {
	public interface DisposableWork {
		void dispose();
		PooledObject behavior{get;}
		bool isDisposed {
			get;
		}
	}
}
