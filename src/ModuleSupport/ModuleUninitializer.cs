/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the lock and then the single
 * instance, whose constructor subscribes one handler to both events. AddHandler pushes callbacks
 * under that lock, and the unload handler walks the stack under the same lock, so the most
 * recently added callback runs first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace ModuleSupport
{
    internal class ModuleUninitializer : System.Collections.Stack
    {
    	[SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
        	// Monitor.Enter sets lockHeld only once the lock is taken, so the finally block
        	// releases the lock only when it was actually acquired.
        	bool lockHeld = false;
        	
        	RuntimeHelpers.PrepareConstrainedRegions();
        	
        	try
        	{
        		RuntimeHelpers.PrepareConstrainedRegions();
        		
				Monitor.Enter(@lock, ref lockHeld);
				// Prepares the delegate in advance so it can later run inside the constrained
				// region at unload.
				RuntimeHelpers.PrepareDelegate(handler);
				
				Push(handler);
			}
			
			finally
			{
				if (lockHeld == true)
				{
					Monitor.Exit(@lock);
				}
			}
        }
        
    	[SecurityCritical]
    	static ModuleUninitializer()
    	{
    		// The lock is created before the instance, since AddHandler and the unload handler
    		// both lock on it.
    		@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}
    	
    	
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        
    	[SecuritySafeCritical]
        private ModuleUninitializer()
        {
        	EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
        
    	[SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
        	bool lockHeld = false;

        	RuntimeHelpers.PrepareConstrainedRegions();
        	
        	try
        	{
        		RuntimeHelpers.PrepareConstrainedRegions();
        		
				Monitor.Enter(@lock, ref lockHeld);
				
				foreach (EventHandler callback in this)
				{
					callback(source, arguments);
				}
			}

			finally
			{
				if (lockHeld == true)
				{
					Monitor.Exit(@lock);
				}
			}    
        }
    }	
}
