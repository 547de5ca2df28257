using System;

namespace g4gui.Util
{
    /// <summary>
    /// Provides a simple delegate-driver reference to a primitive type
    /// </summary>
    public class VariableReference
    {
        public Func<Object> Get { get; private set; }
        public Action<Object> Set { get; private set; }

        /// <summary>
        /// A getter and setter pair, so a value can be read and written through delegates without
        /// holding it.
        /// </summary>
        public VariableReference(Func<Object> getter, Action<Object> setter)
        {
            Get = getter;
            Set = setter;
        }
    }
}
