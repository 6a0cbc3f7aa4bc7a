using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for the native notification center; the events of the wrappers add and
	/// remove their handlers here.
	/// </summary>
	public class NSNotificationCenter : NSObject
	{
		[DllImport("__Internal")]
		protected extern static string UP_NSNotificationCenter_defaultCenter();

		[DllImport("__Internal")]
		protected extern static string UP_NSNotificationCenter_addObserverForName_object_usingBlock_(string objUuid, string name, string obj, string block);

		[DllImport("__Internal")]
		protected extern static void UP_NSNotificationCenter_removeObserver_(string objUuid, string observer);


		/// <summary>
		/// One added handler: what it listens for and the native observer that calls it.
		/// </summary>
		class _Observer
		{
			internal string name;
			internal object sender;
			internal EventHandler<NSNotificationEventArgs> handler;
			internal string observer;
		}


		static NSNotificationCenter _defaultCenter;

		readonly List<_Observer> _observers = new List<_Observer>();


		public NSNotificationCenter(_IosBaseClass._NewHelper helper) : base(helper) {}


		public NSNotificationCenter(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSNotificationCenter", uuid);
		}


		static NSNotificationCenter() {
			if (_SocialInit._initialized) {}
		}


		/// <summary>
		/// The one center, kept alive with the handlers added to it.
		/// </summary>
		public static NSNotificationCenter DefaultCenter() {
			if (_defaultCenter == null) {
				_defaultCenter = _ObjectCache._Create(typeof(NSNotificationCenter), UP_NSNotificationCenter_defaultCenter()) as NSNotificationCenter;
			}
			return _defaultCenter;
		}


		/// <summary>
		/// Calls the handler for each notification of that name (every name when null) posted by
		/// that sender (any sender when null); the handler gets the posting object as sender.
		/// </summary>
		public virtual void AddObserver(string name, object sender, EventHandler<NSNotificationEventArgs> handler) {
			_IosBaseClass senderObj = sender as _IosBaseClass;
			string observer = UP_NSNotificationCenter_addObserverForName_object_usingBlock_(Uuid, name, (senderObj == null) ? null : senderObj.Uuid, _CallbackCache._Add(_addObserver_block_callback, handler, this));
			lock (_observers) {
				_observers.Add(new _Observer { name = name, sender = sender, handler = handler, observer = observer });
			}
		}


		/// <summary>
		/// Removes the handler last added with the same name and sender.
		/// </summary>
		public virtual void RemoveObserver(string name, object sender, EventHandler<NSNotificationEventArgs> handler) {
			_Observer found = null;
			lock (_observers) {
				int i = _observers.FindLastIndex(o => o.name == name && o.sender == sender && o.handler == handler);
				if (i >= 0) {
					found = _observers[i];
					_observers.RemoveAt(i);
				}
			}
			if (found != null) {
				UP_NSNotificationCenter_removeObserver_(Uuid, found.observer);
			}
		}


		static object _addObserver_block_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
			EventHandler<NSNotificationEventArgs> callback = _callbackGeneric as EventHandler<NSNotificationEventArgs>;
			object senderObj = _ObjectCache._Create(typeof(NSObject), args["object"] as string);
			callback(senderObj, new NSNotificationEventArgs(args["name"] as string, args["userInfo"] as Dictionary<object, object>));
			return null;
		}
	}
}
