/*
 * A generic List subclass that adds no members of its own.
 */
using System.Collections.Generic;

namespace Zenronex
{
    public class SignalList<T> : List<T>
    {
    }
}
