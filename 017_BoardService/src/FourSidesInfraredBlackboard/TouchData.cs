using System.Runtime.InteropServices;

namespace BoardService.FourSidesInfraredBlackboard
{
    /// <summary>
    /// Touch Data
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchData
    {
        /// <summary>
        /// çå¹å±æ 
        /// </summary>
        public TouchStatus Status;
        /// <summary>
        /// id
        /// </summary>
        public byte ID;
        /// <summary>
        /// ç»¿å¤§æ X åæ 
        /// </summary>
        public ushort X;
        /// <summary>
        /// ç»¿å¤§æ Y åæ 
        /// </summary>
        public ushort Y;
        /// <summary>
        /// ç»¿å¤§æ å®½
        /// </summary>
        public ushort W;
        /// <summary>
        /// ç»¿å¤§æ é«
        /// </summary>
        public ushort H;

        /// <summary>
        /// The struct is sequential, so reordering its fields changes how raw data maps onto them;
        /// this prints them in declared order.
        /// </summary>
        public override string ToString()
        {
            return $"{Status} {ID} {X} {Y} {W} {H}";
        }
    }
}
