/*
 * Empties the wrapped list on Dispose, so a using block leaves a reused list cleared on exit.
 */
using System;
using System.Collections.Generic;


namespace SoftMasking
{
    struct ClearListAtExit<T> : IDisposable
    {
        List<T> _list;

        public ClearListAtExit(List<T> list)
        {
            _list = list;
        }

        public void Dispose()
        {
            _list.Clear();
        }
    }
}
