using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;


namespace Galrovel.Common
{
	/// <summary>
	/// Contracts for such entities:
	/// 	- Contains a handy way to check whether its values have been changed after its initial assigment
	/// 	- Contains a handy way to revert its values to initial assigment
	/// 	- Has at most only properties;
	/// 	- Has no logic at all inside;
	/// 	- Is meant to data encapsulation; as simple as POCO;
	/// 	- Has an empty constructor;
	/// !!!Although the generic variable has been used conjointly with syntax BaseEntity++<<!T>>, it's essential that T not only be the inheritor type theirself
	/// but also an inheritor type of BaseEntity^<<!T>>.
	/// </summary>
	/// <typeparam name="T">The type implementing this base class for classes not having generic types that definitely implement this very class.</typeparam>
	[Serializable]
	public abstract class BaseEntity<T> : MarshalByRefObject, INotifyPropertyChanged, ICloneable where T : BaseEntity<T>
	{
		#region Fields

		//This variable must be non-static due under conditions of multi-threaded environment, the serialization process happens simultanoeously.
		[NonSerialized]
		private T bindableEntity;

		private int pendNotifyEvents;

		private bool isDirty = false;

		private static BinaryFormatter formatter;

		private static WeakReference wRef;

		#endregion

		#region CONSTRUCTORS

		public BaseEntity()
		{
			// The runtime type must equal T. For example, class A : BaseEntity<A> passes, but
			// class B : A throws, because T is A while GetType() is B. The save path and the proxy
			// both rely on this equality.
			if(!typeof(T).Equals(GetType()))
				throw new ArgumentException(string.Format("Generic variable type must be the same as implementor type itself for BaseEntity " +
														  "inheritors.Variable type:{0} Implementor type:{1}", typeof(T).Name, GetType().Name));
		}

		#endregion

		#region Properties

		/// <summary>
		/// This type of entity is allowed to be used in a bound fashion.
		/// </summary>
		public T BindableEntity
		{
			get
			{
				// The proxy is made once per instance and then cached. Because the field is not
				// serialized, a deserialized or cloned instance builds its own proxy on first
				// access.
				if(bindableEntity == null)
				{
					BindableEntityProxy proxy = new BindableEntityProxy(GetType(), this);
					bindableEntity = (T)proxy.GetTransparentProxy();
				}

				return bindableEntity;
			}
		}

		/// <summary>
		/// This type of entity is not meant to be used in bindable fashion.
		/// </summary>
		public T SerializableEntity
		{
			// Through the proxy this call runs on the real object, so it returns the underlying
			// instance and not the proxy. CallMethod deliberately skips rewrapping this getter's
			// result.
			get { return (T)this; }
		}

		/// <summary>
		/// Determines whether this instance is the bindable proxy of the entity.
		/// </summary>
		public bool IsBindable
		{
			get
			{
				// The real object always answers false here. Only the proxy turns this getter's
				// result into true.
				return false;
			}
		}

		/// <summary>
		/// Determines whether this object's field value is changed after its constructor
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
		}

		#endregion

		#region Method

		/// <summary>
		/// Method pronounces a notification that a property has been changed.
		/// </summary>
		/// <param name="propertyName"></param>
		private void Notify(string propertyName)
		{
			// The entity is marked dirty even while notifications are pended. Events suppressed
			// during that time are not replayed on resume.
			isDirty = true;
			if(pendNotifyEvents > 0)
				return;

			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		public void PendNotifyEvents()
		{
			// Pending nests as a counter, so each call needs a matching ResumeNotifyEvents before
			// events flow again.
			pendNotifyEvents++;
		}

		public bool ResumeNotifyEvents()
		{
			// An extra resume is clamped at zero instead of going negative. The result is true
			// only once every pend has been matched.
			pendNotifyEvents = Math.Max(0, pendNotifyEvents - 1);
			return pendNotifyEvents == 0;
		}

		public void ResetDirty()
		{
			isDirty = false;
		}

		#endregion

		#region EVENTS

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// The sender is the bindable proxy, never the raw object. The first event may
			// therefore create the proxy.
			if(PropertyChanged != null)
				PropertyChanged(BindableEntity, e);
		}

		#endregion

		/// <summary>
		/// Wraps binary serialization process into single generalized method.
		/// </summary>
		/// <param name="destination">The stream to write serialized content in binary format as bytes</param>
		/// <param name="entity">The object to serialize</param>
		protected static void Serialize(Stream destination, T entity)
		{
			//Create a BinaryFormatter object to perform the serialization
			if(formatter == null)
				formatter = new BinaryFormatter();

			// Use the BinaryFormatter object to serialize the data into the //file
			formatter.Serialize(destination, entity.SerializableEntity);
		}

		/// <summary>
		/// Wraps binary deserialization process into single generalized method.
		/// </summary>
		/// <param name="source">The stream to be scanned for content to be deserialized</param>
		/// <returns>deserialized object of type T</returns>
		protected static T Deserialize(Stream source)
		{
			//Create a BinaryFormatter object to perform the deserialization
			if(formatter == null)
				formatter = new BinaryFormatter();

			// The formatter returns a plain instance. Handing out its BindableEntity means Load,
			// Deserialize and Clone all return proxies.
			BaseEntity<T> serializedEntity = (BaseEntity<T>)formatter.Deserialize(source);
			return serializedEntity.BindableEntity;
		}

		#region SAVE/LOAD Operations

		protected static void Save(T entity)
		{
			// entity.GetType() and Load's typeof(T) give the same file name only because the
			// constructor forces them to be equal.
			Save(entity, GetDefaultSavePath(entity.GetType()));
		}

		protected static void Save(T entity, string path)
		{
			//Open the file coded entity's name, create it and save the entity into
			using(FileStream fs = File.Create(path))
				Serialize(fs, entity);
		}

		protected static T Load()
		{
			return Load(GetDefaultSavePath(typeof(T)));
		}

		protected static T Load(string path)
		{
			//Open the file coded entity's name, deserialize it and create a new entity object from it
			using(FileStream fs = File.OpenRead(path))
				return Deserialize(fs);
		}

		#endregion

		protected static string GetDefaultSavePath(Type entityType)
		{
			Assembly mainAssembly = Assembly.GetEntryAssembly();
			// For an entry assembly dir/Tool.exe and entity type Options, this yields
			// dir/Tool.Options.setting.
			return Path.Combine(Path.GetDirectoryName(mainAssembly.Location), Path.GetFileNameWithoutExtension(mainAssembly.Location)) + "." +
				   entityType.Name + ".setting";
		}

		#region Factory

		/// <summary>
		/// Creation method returning bindable wrapper on it.
		/// </summary>
		/// <returns>The bindable entity</returns>
		public static T Create()
		{
			// T needs a public parameterless constructor. Callers get the proxy, so property
			// changes raise PropertyChanged.
			T entity = Activator.CreateInstance<T>();
			return entity.BindableEntity;
		}

		#endregion

		#region Clone Concerns
		//This object is used as a lock during cloning process in order to prevent the race condition caused by
		//the way we managed to create cloning mechanism for our objects; 
		//Using the same weakreference object for all of the objects, during multiple cloning attempt of differing object types but one thread scheduling to another,
		//which could happen imaginarily at micro second time interval, the contents of the weakreference object would change and when the control back to the thread, who 
		//created weakreference object, the contents would be of different type, which is no expected by the programmer.
		private static object cloneLock = new object();

		/// <summary>
		/// This method must not be removed due to inheritors' ability to interfere its work in different implementations.
		/// </summary>
		/// <returns></returns>
		object ICloneable.Clone()
		{
			MemoryStream ms;

			//Monitor.Enter and Monitor.Exit were used to take advantage of the possibility of resetting the content of memory stream 
			//from where deserialize method reads to serialize method writes the entity itself.
			//Memory stream would be used instead of simply opening a file; since this is a promising method for cloning, it should be fast.
			Monitor.Enter(cloneLock);
			try
			{
				// A weak reference lets the shared stream be collected between clones. While it
				// lives, clones reuse its buffer.
				if(wRef == null)
				{
					ms = new MemoryStream();
					wRef = new WeakReference(ms, false);
				}
				else
					//Use the same memory stream during all cloning operation to save time.
					if(((ms = (MemoryStream)wRef.Target) == null))
						ms = new MemoryStream();

				//Before starting to perform serialization/deserialization operation reset it's contents if it already has any elements, about which
				//the test may confirm and we don't want take that risk, since no logic is there to confirm its contents' deleted after every cloning process. 
				ms.SetLength(0);
				// The real object is written, not the proxy. The stream must be rewound before it
				// can be read back.
				Serialize(ms, (T)this);
				ms.Position = 0;
				//Don't forget to reset this operation's impact on the memory stream object.
				object obj = Deserialize(ms);

				// The clone is a proxy over a new instance. isDirty and the pend counter travel
				// with it, but event handlers do not, because the event field is not serialized.
				return obj;
			}
			finally
			{
				Monitor.Exit(cloneLock);
			}
		}

		public T Clone()
		{
			return (T)((ICloneable)this).Clone();
		}

		#endregion

		#region Internal types
		/// <summary>
		/// Intercepts every call made on the transparent proxy and forwards it to the wrapped
		/// entity. Setters are detected so that PropertyChanged is raised only when the getter's
		/// value really changed.
		/// </summary>
		private class BindableEntityProxy : RealProxy
        {
            private BaseEntity<T> obj;
            private ConditionalWeakTable<object, object> wrappercache = new ConditionalWeakTable<object, object>();

            public BindableEntityProxy(Type t, BaseEntity<T> obj)
                : base(t)
            {
                this.obj = obj;
            }

			#region Invokation methods

			public override IMessage Invoke(IMessage msg)
			{
				//Cast the method call message object as a interface to access its details
				IMethodCallMessage methodCall = msg as IMethodCallMessage;

				// Only method call messages are handled; any other message gets null.
				if(methodCall == null)
					return null;

				//Inspect the method call message to have de-fact knowledge the kind of operation is called
				if(methodCall.MethodName.StartsWith("set_"))
				{
					//There can be only one property setter at a time, so a string keeping the name of the property that is about to change 
					// altered must be upper restricted only in default way, which means a single value
					//Extraction of property name sweeps "set_" part of entire string value of MethodName of the method call message
					string propertyName = methodCall.MethodName.Substring(4);

					//The property info is reflectively retrieved based on the user invoked method's name in order to access the entity
					//to detect whether the inner value to be set via this method has changed.
					PropertyInfo property = methodCall.MethodBase.DeclaringType.GetProperty(propertyName);

					//In absence of such property like that has get but not set, this method just passes the work to next capable 
					//entity to this method in the method calling stack
					if(property == null)
						return CallMethod(methodCall);

					//Get the value of the property before changes are made
					object beforeValue = property.GetValue(obj, null);

					//Invoke the actual method of class, in a way that the invocation process be delegated to another invoker object
					//The change must be made before yield the hand into outer layers, outerworld as it's called.
					IMessage retMessage = CallMethod(methodCall);

					//Get the value of the property after changes are made
					object afterValue = property.GetValue(obj, null);

					//Make the comparison in unboxed way to get the bare metal truth :) 
					if(!Equals(beforeValue, afterValue))
						obj.Notify(propertyName);

					return retMessage;
				}
				//If it's not a property setter call, just call the method of the entity so that the service consumer client is more than
				//happy
				return CallMethod(methodCall);
			}

			/// <summary>
			/// The method verifies the return type of the actual method invoked and in case of it returns a list or something similar also
			/// it wraps the return value into new wrapper instances of child bindable entities
			/// </summary>
			/// <param name="mcm">method call message object as is </param>
			/// <returns>'other worldly aware method invokation results'</returns>
			private IMethodReturnMessage CallMethod(IMethodCallMessage mcm)
			{
				//Delegation
				object[] args = mcm.Args;

				// The series of method call to the entity might contain the one to 
				//return entity to be serialized another time. 
				ReplaceArgsBySerializableVersion(args);

				// Arguments are unwrapped first, so the real entity never stores a proxy in its
				// fields or collections.
				object returnValue = mcm.MethodBase.Invoke(obj, args);

				//If it's time to answer the question about its aptitude to other services, answer correctly.
				if(mcm.MethodName == "get_IsBindable")
					returnValue = true;

				//Just bypass if the return type is database or another domaist entity and the method isn't the one 
				//returning serializable version of this entity
				if(returnValue != null && mcm.MethodName != "get_SerializableEntity" && !RemotingServices.IsTransparentProxy(returnValue))
				{
					//Find the specific type of the return type, if any
					Type realReturnType = ((MethodInfo)mcm.MethodBase).ReturnType;

					// Entities come back as proxies. IList<K>, IEnumerator<K>, IList and
					// IEnumerator results are wrapped so that items read out are bindable and
					// items put in are unwrapped.
					if(realReturnType != null)
					{
						//Get what is actually returned
						Type actualReturnType = returnValue.GetType();

						if(Helper.IsBaseEntityInheritor(actualReturnType))
							//Return the bindable version of the type instance
							returnValue = actualReturnType.GetProperty("BindableEntity").GetValue(returnValue, null);
						else
							//Is not added IEnumerator<BaseEntity<T>> because it's not used anywhere in enumeration process; but only within some queries.
						if(IsSpecificGenericOfBaseEntity(typeof(IList<>), realReturnType))
							returnValue = GetWrapper(typeof(WrapperIList<>), realReturnType.GetGenericArguments()[0], returnValue);
						else
						if(IsSpecificGenericOfBaseEntity(typeof(IEnumerator<>), realReturnType))
							returnValue = GetWrapper(typeof(WrapperIEnumerator<>), realReturnType.GetGenericArguments()[0], returnValue);
						else
						if(realReturnType.Equals(typeof(IList)))
							returnValue = new WrapperIList((IList)returnValue);
						else
						if(realReturnType.Equals(typeof(IEnumerator)))
							returnValue = new WrapperIEnumerator((IEnumerator)returnValue);
					}
				}

				//Reflect the changes on the passed arguments to this method (yield back with the same amount of them
				return new ReturnMessage(returnValue, args, mcm.ArgCount, mcm.LogicalCallContext, mcm);
			}

			/// <summary>
			/// The cache is keyed on the returned collection instance, so repeated getter calls
			/// yield the same wrapper. An entry disappears when its collection is collected.
			/// </summary>
			private object GetWrapper(Type wrapperType, Type genericArgType, object actualObject)
			{
				object ret;
				//If there's any cached entry, return it.
				if(wrappercache.TryGetValue(actualObject, out ret))
					return ret;

				//else create new wrapper object again
				ret = MakeGenericInstance(wrapperType, genericArgType, actualObject);

				//and save its entry again for the next time.
				wrappercache.Add(actualObject, ret);

				return ret;
			}

			/// <summary>
			/// The array is updated in place, which is also what ReturnMessage reports back as the
			/// out arguments.
			/// </summary>
			private void ReplaceArgsBySerializableVersion(object[] args)
			{
				for(int i = 0; i < args.Length; i++)
					args[i] = Helper.GetSerializable(args[i]);
			}

			private bool IsSpecificGenericOfBaseEntity(Type specificGenericTypeDefinition, Type typeToCheck)
			{
				//Takes the the responsibility to determine whether the type to check is a specific collection of definitely a child implementor of BaseEntity
				return typeToCheck.IsGenericType && typeToCheck.GetGenericTypeDefinition().Equals(specificGenericTypeDefinition) &&
					   Helper.IsBaseEntityInheritor(typeToCheck.GetGenericArguments()[0]);
			}

			/// <summary>
			/// Creates instance of types of generic definitions of inner wrapper types
			/// </summary>
			/// <param name="typeDef">inner wrapper type that is being a definition</param>
			/// <param name="genericArgType">the real type for generic</param>
			/// <param name="constructorParams">constructor params of inner wrapper type</param>
			/// <returns>instance of provided inner wrapper type</returns>
			private object MakeGenericInstance(Type typeDef, Type genericArgType, params object[] constructorParams)
			{
				// Nested types of BaseEntity<T> also take the outer T, so WrapperIList<K> is
				// really a two-argument definition. The element type is supplied for both T and K.
				return Activator.CreateInstance(
					typeDef.MakeGenericType(genericArgType, genericArgType),
					constructorParams
				);
			}
			#endregion
		}

		private class WrapperIList : IList
		{
			private IList il;
			public WrapperIList(IList il)
			{
				this.il = il;
			}

			public int Add(object value)
			{
				// Items are stored unwrapped and read back as proxies by the indexer, enumerator
				// and CopyTo.
				return il.Add(Helper.GetSerializable(value));
			}

			public void Clear()
			{
				il.Clear();
			}

			public bool Contains(object value)
			{
				return il.Contains(Helper.GetSerializable(value));
			}

			public int IndexOf(object value)
			{
				return il.IndexOf(Helper.GetSerializable(value));
			}

			public void Insert(int index, object value)
			{
				il.Insert(index, Helper.GetSerializable(value));
			}

			public bool IsFixedSize
			{
				get { return il.IsFixedSize; }
			}

			public bool IsReadOnly
			{
				get { return il.IsReadOnly; }
			}

			public void Remove(object value)
			{
				il.Remove(Helper.GetSerializable(value));
			}

			public void RemoveAt(int index)
			{
				il.RemoveAt(index);
			}

			public object this[int index]
			{
				get
				{
					return Helper.GetBindable(il[index]);
				}
				set
				{
					il[index] = Helper.GetSerializable(value);
				}
			}


			public void CopyTo(Array array, int index)
			{
				il.CopyTo(array, index);
				// Only the il.Count slots starting at index are converted, which is exactly the
				// range the inner CopyTo filled.
				for(int i = index; i < index + il.Count; i++)
					array.SetValue(Helper.GetBindable(array.GetValue(i)), i);
			}

			public int Count
			{
				get { return il.Count; }
			}

			public bool IsSynchronized
			{
				get { return il.IsSynchronized; }
			}

			public object SyncRoot
			{
				get { return il.SyncRoot; }
			}

			public IEnumerator GetEnumerator()
			{
				return new WrapperIEnumerator(il.GetEnumerator());
			}
		}

		private class WrapperIEnumerator : IEnumerator
		{
			private IEnumerator ie;
			public WrapperIEnumerator(IEnumerator ie)
			{
				this.ie = ie;
			}

			public object Current
			{
				get { return Helper.GetBindable(ie.Current); }
			}

			public bool MoveNext()
			{
				return ie.MoveNext();
			}

			public void Reset()
			{
				ie.Reset();
			}
		}

		/// <summary>
		/// Provides unit architecture for code inaccessibility from containing class itself.
		/// </summary>
		private static class Helper
		{
			public static bool IsBaseEntityInheritor(object o)
			{
				return o != null && IsBaseEntityInheritor(o.GetType());
			}

			public static object GetSerializable(object o)
			{
				// Non-proxies and non-entities pass through unchanged, so arbitrary arguments such
				// as strings or null are fine.
				if(!RemotingServices.IsTransparentProxy(o) || !IsBaseEntityInheritor(o))
					return o;

				else
					//A closed delegate calls the getter through the transparent proxy; under Mono, reflection would run it on the proxy itself
					//and hand back the proxy.
					return ((Func<object>)Delegate.CreateDelegate(typeof(Func<object>), o, o.GetType().GetProperty("SerializableEntity").GetGetMethod()))();
			}

			/// <summary>
			/// This walks the base chain and stops before object. For example, B : A with A :
			/// BaseEntity&lt;A&gt; gives true for B. Interfaces and object give false.
			/// </summary>
			public static bool IsBaseEntityInheritor(Type type)
			{
				bool inheritor = false;
				while(type.BaseType != null && !type.BaseType.Equals(typeof(object)))
				{
					if(type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition().Equals(typeof(BaseEntity<>)))
					{
						inheritor = true;
						break;
					}

					type = type.BaseType;
				}

				return inheritor;
			}

			public static object GetBindable(object o)
			{
				// A proxy is already bindable, and non-entities, including null, are returned as
				// they are.
				if(RemotingServices.IsTransparentProxy(o) || !IsBaseEntityInheritor(o))
					return o;

				return o.GetType().GetProperty("BindableEntity").GetValue(o, null);
			}
		}

		/// <summary>
		/// Has been provided with some part of code of Castle Project as this kind of object wrapper classes are auto generated by it.
		/// They do ensure T as the same with the T of main class; BaseEntity.
		/// These subclasses are not async threading object implementation versions, which means that it would be unwise to pass them to enumerators as
		/// they do intent to bind on them, which is sure to make disturbances due to changing their own collection.
		/// </summary>
		/// <typeparam name="K"></typeparam>
		private class WrapperIList<K> : IList<K>, IList where K : BaseEntity<K>
		{
			private IList<K> iL;

			public WrapperIList(IList<K> iL)
			{
				this.iL = iL;
			}

			#region IList<K> Members

			public int IndexOf(K item)
			{
				// The inner list holds raw entities, so lookups must use the unwrapped instance.
				// Comparing a proxy against the stored items would not match them.
				return iL.IndexOf(item.SerializableEntity);
			}

			public void Insert(int index, K item)
			{
				iL.Insert(index, item.SerializableEntity);
			}

			public void RemoveAt(int index)
			{
				iL.RemoveAt(index);
			}

			public K this[int index]
			{
				get
				{
					return iL[index].BindableEntity;
				}
				set
				{
					iL[index] = value.SerializableEntity;
				}
			}

			#endregion

			#region ICollection<K> Members

			public void Add(K item)
			{
				iL.Add(item.SerializableEntity);
			}

			public void Clear()
			{
				iL.Clear();
			}

			public bool Contains(K item)
			{
				return iL.Contains(item.SerializableEntity);
			}

			public void CopyTo(K[] array, int arrayIndex)
			{
				((ICollection)this).CopyTo(array, arrayIndex);
			}

			public int Count
			{
				get { return iL.Count; }
			}

			public bool IsReadOnly
			{
				get { return iL.IsReadOnly; }
			}

			public bool Remove(K item)
			{
				return iL.Remove(item.SerializableEntity);
			}

			#endregion

			#region IEnumerable<K> Members

			public IEnumerator<K> GetEnumerator()
			{
				return new WrapperIEnumerator<K>(iL.GetEnumerator());
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion

			#region ICollection Members

			void ICollection.CopyTo(Array array, int index)
			{
				// Going through the indexer makes the copied items bindable. The destination runs
				// from index to index plus Count minus one.
				for(int i = index; i < index + iL.Count; i++)
					array.SetValue(this[i - index], i);
			}

			bool ICollection.IsSynchronized
			{
				get { return false; }
			}

			object ICollection.SyncRoot
			{
				get { return this; }
			}

			#endregion

			#region IList Members

			int IList.Add(object value)
			{
				Add((K)value);
				// This assumes the inner list appends at the end.
				return iL.Count - 1;
			}

			void IList.Clear()
			{
				Clear();
			}

			bool IList.Contains(object value)
			{
				return Contains((K)value);
			}

			int IList.IndexOf(object value)
			{
				return IndexOf((K)value);
			}

			void IList.Insert(int index, object value)
			{
				Insert(index, (K)value);
			}

			bool IList.IsFixedSize
			{
				get { return false; }
			}

			bool IList.IsReadOnly
			{
				get { return IsReadOnly; }
			}

			void IList.Remove(object value)
			{
				Remove((K)value);
			}

			void IList.RemoveAt(int index)
			{
				RemoveAt(index);
			}

			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					this[index] = (K)value;
				}
			}
			#endregion
		}

		private class WrapperIEnumerator<K> : IEnumerator<K> where K : BaseEntity<K>
		{
			private IEnumerator<K> iE;

			public WrapperIEnumerator(IEnumerator<K> obj)
			{
				iE = obj;
			}

			#region IEnumerator<TEntity> Members

			public K Current
			{
				get
				{
					// Each read goes through BindableEntity, and that getter caches its proxy on
					// the entity. The same item therefore yields the same proxy every time.
					return iE.Current.BindableEntity;
				}
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				iE.Dispose();
			}

			#endregion

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public bool MoveNext()
			{
				return iE.MoveNext();
			}

			public void Reset()
			{
				iE.Reset();
			}

			#endregion
		}

		#endregion
	}
}
