/*
 * Implements the protocol's logger interface with empty method bodies, so every Debug, Info, Warn,
 * Error and Fatal message passed to this logger is dropped.
 */
using System;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    class ActionLoger : ActionProtocol.Loger.ILoger
    {
       
        public void Debug(object message)
        {
           
        }

        public void Info(object message)
        {
          
        }

        public void Fatal(object message)
        {
          
        }

        public void Error(object message)
        {
            
        }

        public void Warn(object message)
        {
            
        }
    }
}
