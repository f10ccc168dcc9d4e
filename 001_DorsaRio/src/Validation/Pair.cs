using System;
using System.Collections.Generic;
using App.Localization;

namespace Validation
{
    /// <summary>
    /// Pair. Represents a pair of values of a different type. This class cannot be inherited.
    /// </summary>
    /// <typeparam name="T0">Specifies the type of the first value.</typeparam>
    /// <typeparam name="T1">Specifies the type of the second value.</typeparam>
    internal sealed class Pair<T0, T1>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T0 first;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T1 second;
        /// <summary>Gets the first value of the pair.</summary>
        public T0 GetFirst() { return first; }
        /// <summary>Gets the second value of the pair.</summary>
        public T1 GetSecond() { return second; }

        /// <summary>Initializes a new instance of the <see cref="Pair{T0, T1}"/> class with the specified values.</summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        [System.Diagnostics.DebuggerHidden]
        public Pair(T0 first, T1 second)
        {
            this.first = first;
            this.second = second;
        }


        /// <summary>Compares this instance to another instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object value)
        {
            var other = value as Pair<T0, T1>;
            return (
                this == other ||
                (other != null &&
                 System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, other.first) &&
                 System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, other.second)
                )
            );
        }

        /// <summary>Returns the hash code for this instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            return (unchecked(-157605955 * -1521134295 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second));
        }

        /// <summary>Gets a string representation of this instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            return string.Format(null, LookupTable.PairFormat(), first != null ? first.ToString() : null, second != null ? second.ToString() : null);
        }
    }
}
