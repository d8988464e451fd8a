namespace Sytazo.EasiPlugins.WebTools.Models
{
    /// <summary>
    /// 为旧版运行时提供调整为和 <see cref="System.ValueTuple{T1,T2}"/> 相同行为但是是值类型的元组。
    /// </summary>
    /// <typeparam name="T1">元组第一成员的类型。</typeparam>
    /// <typeparam name="T2">元组第二成员的类型。</typeparam>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    public readonly struct EnValueTuple<T1, T2>
    {
        /// <summary>
        /// 初始化 <see cref="EnValueTuple{T1,T2}"/> 的新实例。
        /// </summary>
        /// <param name="item1">元组的第一个成员。</param>
        /// <param name="item2">元组的第二个成员。</param>
        public EnValueTuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        /// <summary>
        /// 获取元组的第一个成员。
        /// </summary>
        public T1 Item1 { get; }

        /// <summary>
        /// 获取元组的第二个成员。
        /// </summary>
        public T2 Item2 { get; }

        /// <summary>
        /// 比较两个元素是否不相等。
        /// </summary>
        /// <param name="left">比较符号左侧的元组。</param>
        /// <param name="right">比较符号右侧的元组。</param>
        /// <returns>如果两个元组不相等则返回真。</returns>
        public static bool operator !=(EnValueTuple<T1, T2> left, EnValueTuple<T1, T2> right)
        {
            // Defined through == so the two operators can never disagree; any change to equality
            // belongs in Equals.
            return !(left == right);

        }

        /// <summary>
        /// 比较两个元素是否相等。
        /// </summary>
        /// <param name="left">比较符号左侧的元组。</param>
        /// <param name="right">比较符号右侧的元组。</param>
        /// <returns>如果两个元组相等则返回真。</returns>
        public static bool operator ==(EnValueTuple<T1, T2> left, EnValueTuple<T1, T2> right)
        {
            // Boxes right into object and calls Equals, so equality rules live in one place.
            return left.Equals(right);
        }

        /// <summary>
        /// 将此元组解构为其成员值的副本。
        /// </summary>
        /// <param name="item1">元组的第一个成员。</param>
        /// <param name="item2">元组的第二个成员。</param>
        public void Deconstruct(out T1 item1, out T2 item2)
        {
            item1 = Item1;
            item2 = Item2;
        }

        /// <summary>
        /// 将此实例同另一个对象进行比较，返回一个指示两者值是否相等的值。
        /// </summary>
        /// <param name="obj">要比较的对象。</param>
        /// <returns>如果类型相同且元组的值相同则返回真；否则返回假。</returns>
        public override bool Equals(object obj)
        {
            // Any other type, including null or a tuple with different type arguments, compares
            // unequal.
            if (obj is EnValueTuple<T1, T2> that)
            {
                // Each member uses its type's default comparer, so two null members compare equal
                // and the tuple never throws on null members.
                if (EqualityComparer<T1>.Default.Equals(Item1, that.Item1))
                {
                    return EqualityComparer<T2>.Default.Equals(Item2, that.Item2);
                }
            }
            return false;
        }

        /// <summary>
        /// 返回此元组实例的哈希代码。
        /// </summary>
        /// <returns>基于元组成员值的哈希代码。</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = -1030903623;
                // Multiply-then-add mixes the members in order, so (a, b) and (b, a) usually hash
                // differently; unchecked lets the product wrap instead of throwing.
                hashCode = hashCode * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(Item1);
                hashCode = hashCode * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(Item2);
                return hashCode;
            }
        }
    }
}
