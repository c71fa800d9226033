/*
 * Holds an ISynchronizeInvoke given to its constructor.
 */
using System.ComponentModel;

namespace IT.Address
{
    internal class Invoker
    {
        private ISynchronizeInvoke _invoker;

        public Invoker(ISynchronizeInvoke inv)
        {
            _invoker = inv;
        }
    }
}
