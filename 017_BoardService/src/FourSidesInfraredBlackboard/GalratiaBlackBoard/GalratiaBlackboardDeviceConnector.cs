/*
 * Reads fixed-size HID reports from one touch-frame device on a background task and turns the
 * touch records in them into down, move and up calls on a blackboard's mode input source. Nothing
 * is delivered until UpdateBlackBoard supplies the board and its size, and reports that arrive
 * before that are dropped. Coordinates are scaled from the device range to the board's current
 * slide. Every input call runs on the board's dispatcher, where the set of active contact ids is
 * kept.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using BoardService;
using System.IO;
using BoardService.FourSidesInfraredBlackboard;
using Sytazo.Mcu;
using BoardService.Blackboard;

namespace BoardService.FourSidesInfraredBlackboard.GalratiaBlackBoard
{
    /// <summary>
    /// 触控卡设备连接器
    /// </summary>
    class GalratiaBlackboardDeviceConnector
    {
        /// <summary>
        /// 每次读取的数据报文长度，单位字节
        /// </summary>
        private const int DataSize = 64;

        private BlackboardWindow _blackboard;
        private int _boardWidth;
        private int _boardHeight;
        private readonly HidStream _stream;

        public BlackboardModeInputSource ModeInputSource { get; private set; }

        /// <summary>
        /// Upper bound of the device coordinate range on each axis, used both for scaling and by
        /// the input source.
        /// </summary>
        private int _maxWidth = 32767;
        private int _maxHeight = 32767;
        /// <summary>
        /// Ids currently down; it is read and changed only inside dispatcher callbacks.
        /// </summary>
        private readonly HashSet<int> _downPoints = new HashSet<int>();

        public GalratiaBlackboardDeviceConnector(string deviceName, bool leftOrRight/*左侧为true，右侧为false*/)
        {
            // With a null device name, no stream is opened and no read loop starts.
            if (deviceName == null)
            {
                return;
            }
            _stream = new HidStream(deviceName);
            ReadData(_stream, leftOrRight);
        }

        /// <summary>
        /// The board size is captured here from the current slide, and a later change of slide size
        /// is not seen until this is called again.
        /// </summary>
        public void UpdateBlackBoard(BlackboardWindow blackboard)
        {
            _blackboard = blackboard;
            _boardWidth = (int)_blackboard.InkBoard.CurrentSlide.Width;
            _boardHeight = (int)_blackboard.InkBoard.CurrentSlide.Height;

            ModeInputSource = new BlackboardModeInputSource(blackboard, _maxWidth, _maxHeight);
        }

        private void ReadData(Stream stream, bool leftOrRight)
        {
            // The loop runs on the thread pool until the stream reports its end. Short reads are
            // dropped, and any exception while handling a report is swallowed so that reading
            // continues.
            Task.Run(async () =>
            {
                while (true)
                {
                    byte[] buffer = new byte[DataSize];
                    // 异步读取指定长度的数据
                    var read = await stream.ReadAsync(buffer, 0, DataSize);
                    if (read == 0)
                    {
                        // 流已结束（设备已拔出），不再读取
                        return;
                    }
                    if (read != DataSize)
                    {
                        continue;
                    }

                    try
                    {
                        // The left connector handles only reports whose first byte is 250, and the
                        // right connector only those whose first byte is 251.
                        if (buffer[0] == 250 && leftOrRight ||
                            buffer[0] == 251 && !leftOrRight)
                        {
                            OnTouch(buffer);
                        }
                    }
                    catch (Exception)
                    {
                        //ignore exception
                    }
                }
            });
        }

        private void OnTouch(byte[] buffer)
        {
            if (_blackboard == null || ModeInputSource == null)
            {
                return;
            }

            var list = new List<TouchData>();
            // The buffer is pinned so UnsafeAddrOfPinnedArrayElement yields a stable address for
            // PtrToStructure, and it is released after all six records are read.
            GCHandle hGlobal = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            // The six records start at offsets 1, 11, 21, 31, 41 and 51; a record with status NONE
            // or id 0 is an empty slot and is skipped.
            for (int i = 0; i < 6; i++)
            {
                var touchData = (TouchData)Marshal.PtrToStructure(
                    Marshal.UnsafeAddrOfPinnedArrayElement(buffer, i * 10 + 1),
                    typeof(TouchData));
                if (touchData.Status == TouchStatus.NONE || touchData.ID == 0)
                {
                    continue;
                }

                list.Add(touchData);
            }

            hGlobal.Free();

            foreach (var touchData in list)
            {
                //白板宽高值为0-32767，转换为当前黑板的宽高坐标
                var x = (double)touchData.X / _maxWidth * _boardWidth;
                // Example: X = 16384 on a slide 1920 wide gives 16384 / 32767 × 1920 ≈ 960.
                var y = (double)touchData.Y / _maxHeight * _boardHeight;
                var w = touchData.W;
                var h = touchData.H;
                // Device id 3 becomes 259; DebugWindow's fake contact uses 257 in the same range.
                var id = touchData.ID + 256;

                // The values are computed here on the reader thread, and the queued callback uses
                // only these copies.
                _blackboard.Dispatcher.InvokeAsync(() =>
                {
                    if (touchData.Status == TouchStatus.MOVE)
                    {
                        // A MOVE for an id not yet down first raises OnDown, so the input source
                        // sees a down before any move.
                        if (!_downPoints.Contains(id))
                        {
                            _downPoints.Add(id);
                            ModeInputSource.OnDown(id, x, y, w, h);
                        }

                        ModeInputSource.OnMove(id, x, y, w, h);
                    }
                    else
                    {
                        // Any other status toggles the contact: the first report for an id raises
                        // OnDown, and the next one raises OnUp and forgets the id.
                        if (!_downPoints.Contains(id))
                        {
                            _downPoints.Add(id);
                            ModeInputSource.OnDown(id, x, y, w, h);
                        }
                        else
                        {
                            _downPoints.Remove(id);
                            ModeInputSource.OnUp(id, x, y, w, h);
                        }
                    }
                });
            }
        }
    }
}
