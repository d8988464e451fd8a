namespace BoardService.FourSidesInfraredBlackboard.GalratiaBlackBoard
{
    partial class GalratiaBlackBoardDeviceAdapter
    {
    }
}
