namespace BoardService.FourSidesInfraredBlackboard
{
    public class TouchEventArgs
    {
        /// <summary>
        /// Immutable snapshot of one touch. W and H are the raw contact size as unsigned 16-bit
        /// values, 0..65535.
        /// </summary>
        public TouchEventArgs(double x, double y, ushort w, ushort h, TouchRegion region, int id, TouchStatus touchStatus)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
            Region = region;
            ID = id;
            TouchStatus = touchStatus;
        }
        /// <summary>
        /// è§¦æ¸ç¹ä½ç½®x
        /// </summary>
        public double X { get; }
        /// <summary>
        /// è§¦æ¸ç¹ä½ç½®y
        /// </summary>
        public double Y { get; }
        /// <summary>
        /// è§¦æ¸é¢ç§¯å®½
        /// </summary>
        public ushort W { get; }
        /// <summary>
        /// è§¦æ¸é¢ç§¯é«
        /// </summary>
        public ushort H { get; }
        /// <summary>
        /// è§¦æ¸ç¹id
        /// </summary>
        public int ID { get; }
        /// <summary>
        /// è§¦æ¸çç¶æ
        /// </summary>
        public TouchStatus TouchStatus { get; }
        /// <summary>
        /// åºé´
        /// </summary>
        public TouchRegion Region { get; }
    }
}
