// Singleton.cs

using System;
using System.Reflection;

namespace Zenronex.Utilities
{
	/// <summary>
	/// <para>Purpose: This class represents a singleton object.
	/// A singleton object is one that can only have a single instance. This class wraps around this
	/// guaranteed singleton.</para>
	/// <example>
	/// <code>
	/// class MyClass
	/// {
	///		private MyClass() { }
	/// }
	/// 
	/// Singleton&lt;MyClass&gt;.Instance.DoSomething();
	/// </code>
	/// </example>
	/// </summary>
	public static class Singleton<T> where T : class
	{
		#region Properties

		/// <summary>
		/// Gets an instance of singleton reference.
		/// </summary>
		public static T Instance
		{
			get
			{
				// Double-checked locking: the first check skips the lock once the instance exists,
				// and the second, inside the lock, stops two threads that both saw null from each
				// building an instance. m_instance is volatile, so other threads see the published
				// reference.
				if (m_instance == null)
				{
					lock (m_syncroot)
					{
						if (m_instance == null)
						{
							ConstructorInfo cInfo = null;

							try
							{
								// Looks up only a parameterless non-public instance constructor. A
								// type that has just a public one gets null and is refused below.
								cInfo = typeof(T).GetConstructor(
                                    BindingFlags.Instance | BindingFlags.NonPublic, 
                                    null, 
                                    new Type[0], 
                                    null);
							}
							catch(Exception ex)
							{
								throw ex;
							}

							// An internal constructor is refused as well.
							if (cInfo == null || cInfo.IsAssembly)
							{
								string message = string.Format(
                                    "A private or protected constructor is missing for '{0}'.", 
                                    typeof(T).Name);
								
                                throw new Exception(message);
							}

							// Built once for each closed type T, since each T has its own static
							// fields.
							m_instance = (T)cInfo.Invoke(null);
						}
					}
				}

				return m_instance;
			}
		}

		#endregion Properties


		#region Data members (private)

		private static volatile T m_instance;
		private static object m_syncroot = new object();

		#endregion Data members (private)
	}
}
