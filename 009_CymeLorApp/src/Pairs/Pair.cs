namespace Pairs
{
    /// <summary>
    /// İki değerlik sonuç: işin sonucu (First) ve uyarıları (GetSecond()).
    /// </summary>
    public sealed class Pair<T0, T1>
    {
        private readonly T1 second;

        public Pair(T0 first, T1 second)
        {
            First = first;
            this.second = second;
        }

        public T0 First { get; }

        public T1 GetSecond() => second;
    }
}
