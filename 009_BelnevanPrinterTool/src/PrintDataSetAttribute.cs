/*
 * An attribute that holds one text value, which is an empty string when the parameterless
 * constructor is used and can be changed later through the setter.
 */
using System;

namespace Belnevan.PrinterTool
{
    public class PrintDataSetAttribute : Attribute
    {
        private string _text = "";

        public PrintDataSetAttribute()
        { 
        }
        
        public PrintDataSetAttribute(string text )
        {
            this._text = text; 
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
