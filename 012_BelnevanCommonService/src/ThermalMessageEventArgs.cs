/*
 * Event data carrying one message string; the parameterless constructor leaves the message null
 * and the other sets it through the property.
 */
namespace Belnevan.CommonService
{
    using System;

    public class ThermalMessageEventArgs : EventArgs
    {
        private string message;

        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        public ThermalMessageEventArgs()
        {
        }

        public ThermalMessageEventArgs(string message)
        {
            this.Message = message;
        }
    }
}
