using System;

namespace sz.Utils
{
    public class EventArgsString : EventArgs
    {
        public readonly string value;
        public EventArgsString(string pValue) { value = pValue; }
    }

    public class EventArgsBool : EventArgs
    {
        public readonly bool value;
        public EventArgsBool(bool pValue) { value = pValue; }
    }

    public class EventArgsStringArray : EventArgs
    {
        public readonly string[] value;
        public EventArgsStringArray(params string[] pValue) { value = pValue; }
    }
}
