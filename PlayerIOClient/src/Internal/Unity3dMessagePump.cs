using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The Unity3dMessagePump runs as a coroutine inside of Unity. It does not matter how many Unity3dClients we have.
	/// It processes all events for all clients.
	/// </summary>
	internal class Unity3dMessagePump
	{
	    /// <summary>
	    /// Shared by every client. All access goes through a lock on this list, and that lock also
	    /// guards the started flag.
	    /// </summary>
	    static LinkedList<UnityEvent> unityEvents = new LinkedList<UnityEvent>();
	    /// <summary>
	    /// "Started" means the pump's coroutine runs on a live Unity3dMonoJoe; once that object is
	    /// destroyed (it compares equal to null then), the next Enqueue starts the pump again.
	    /// </summary>
	    static Unity3dMonoJoe pumpHost;
	    static bool unityMessagePumpStarted { get { return pumpHost != null; } set { pumpHost = value ? Unity3dMonoJoe.Get() : null; } }

		internal abstract class UnityEvent
		{
            public abstract void Execute();
		}

        /// <summary>
        /// With first=true the event runs ahead of everything already queued. Otherwise it waits
        /// its turn behind them.
        /// </summary>
        public static void Enqueue(UnityEvent evt, bool first=false)
	    {
			startUnityMessagePump();
			lock (unityEvents){
	        if (first){
	          unityEvents.AddFirst(evt);
	        }else{
	          unityEvents.AddLast(evt);
	        }
      }
	    }

      public static void Enqueue(IEnumerator enumerator)
	    {
	      startUnityMessagePump();
	      Unity3dMonoJoe.Get().StartCoroutine(enumerator);
	    }

      /// <summary>
      /// The outer check skips the lock once the pump is running. The check under the lock makes
      /// sure only one pump coroutine is started, even if two callers race.
      /// </summary>
      static void startUnityMessagePump()
      {
        if (!unityMessagePumpStarted)
        {
            lock (unityEvents)
            {
                if (!unityMessagePumpStarted)
                {
                  Unity3dMonoJoe.Get().StartCoroutine(unityMessagePump());
                  unityMessagePumpStarted = true;
                }
            }
        }
      }

	    /// <summary>
	    /// Takes at most one event per frame, so a burst of 5 events needs 5 frames. Execute runs
	    /// outside the lock so handlers can enqueue more events. A throwing event is logged and the
	    /// loop continues.
	    /// </summary>
	    static IEnumerator unityMessagePump()
	    {
	        while (true)
	        {
          UnityEvent evt = null;
            lock (unityEvents)
            {
                var node = unityEvents.First;
                if (node != null)
                {
                    evt = node.Value;
                    unityEvents.RemoveFirst();
                }
            }
		  	  if (evt != null){
            try
            {
              evt.Execute();
            }catch (Exception e)
            {
              Debug.LogError("Error in Player.IO Client: " + e);
            }
          }
	          yield return null;
	        }
	    }
	}

}
