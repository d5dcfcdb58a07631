using System;
using System.Collections.Generic;

/// <summary>
/// Keeps made objects for reuse. pop hands out the oldest kept one and makes a new one only when
/// none is kept; push takes one back.
/// </summary>
public class CGameObjectPool<T> where T : class {

	Queue<T> objects;
	Func<T> create_fn;

	public CGameObjectPool(int count, Func<T> fn) {
		objects = new Queue<T> (count);
		create_fn = fn;
		for (int i = 0; i < count; ++i) {
			objects.Enqueue (create_fn ());
		}
	}

	public T pop() {
		if (objects.Count <= 0) {
			return create_fn ();
		}
		return objects.Dequeue ();
	}

	public void push(T obj) {
		objects.Enqueue (obj);
	}
}
