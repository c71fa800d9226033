/*
 * Splits a data set into fixed-size packets so it can be handed over piece by piece, and
 * reassembles those packets on the reading side. Get_ByParts is the supplying side: packet 0 loads
 * the whole sequence into the instance's list, later packet numbers copy slices of it, and packet
 * -1 drops the list, so one instance must serve all calls of a read in that order. The static
 * Read_ByPart overloads are the reading side: they request packets 0, 1, 2 and so on until they
 * get a null or short packet, pass on or collect each one, and finish with a -1 call.
 * DataByPartInfo carries the packet size, packet number and total between the two sides.
 */
namespace IT
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IT.Logger;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Функционал для чтения данных по частям, для оптимизации по памяти при записи в файл.
    /// </summary>
    [Serializable]
    [DataContract]
    internal class DataByPartInfo
    {
        /// <summary>
        /// The value actually assigned at construction comes from DEFAULT_PACKET_SIZE in the
        /// private constructor.
        /// </summary>
        [DataMember]
        [DefaultValue( 1000 )]
        public int PacketSize { get; set; }

        [DataMember]
        public int PacketNo { get; set; }

        /// <summary>
        /// Filled in by the supplying side with the full record count; zero until the first packet
        /// is served.
        /// </summary>
        [DataMember]
        public int Total { get; set; }

        private DataByPartInfo()
        {
            this.PacketSize = DataByPart<object>.DEFAULT_PACKET_SIZE;
            this.PacketNo = 0;
            this.Total = 0;
        }

        public DataByPartInfo(int packetSize):this()
        {
            this.PacketSize = packetSize;
        }
    }

    internal class DataByPart<T> : ILogger
    {
        private const string this_ = "IT.DataByPart<>";
        private List<T> _listData;
        public const int DEFAULT_PACKET_SIZE = 1000;

        /// <summary>
        /// Created on first access, and created again after packet -1 has set the field to null.
        /// </summary>
        private List<T> listData
        {
            get
            {
                return _listData ?? (_listData = new List<T>());
            }
        }

        /// <summary>
        /// The ref parameter lets the supplier update or replace the info object, and the reading
        /// loop continues with whatever object it leaves there.
        /// </summary>
        public delegate T[] ReadDataDelegateEx<TUser>(ref DataByPartInfo info, TUser userData);

        /// <summary>
        /// Serves one packet of the data produced by getData. getData is called only for packet 0,
        /// so a request for a later packet slices whatever list the instance currently holds.
        /// </summary>
        public T[] Get_ByParts(Func<IEnumerable<T>> getData, int packetNo, out int total, int packetSize = DEFAULT_PACKET_SIZE)
        {
            this.Debug("Get_ByParts({0}, {1})", packetNo, packetSize);
            total = 0;
            try
            {
                switch ( packetNo )
                {
                    case -1:
                        // Packet -1 ends the read: the list is released and null is returned with
                        // total 0.
                        _listData = null;
                        break;
                    default:
                        if ( packetNo == 0 )
                        {
                            listData.Clear();
                            listData.AddRange( getData() );
                            this.Debug( "Get_ByParts(0, {0}) start", listData.Count );
                        }
                        total = listData.Count;
                        // Example with 2500 records and a packetSize of 1000: packet 1 copies
                        // records 1000-1999, packet 2 gets Math.Min(500, 1000) = 500 records, and
                        // packet 3 computes -500 and returns null.
                        var count = Math.Min( total - packetSize * packetNo, packetSize );
                        if ( count > 0 )
                        {
                            var outData = new T[count];
                            listData.CopyTo( packetNo * packetSize, outData, 0, outData.Length );
                            this.Debug( "Get_ByParts({0}) return {1} records", packetNo, outData.Length );
                            return outData;
                        }
                        else
                            return null;
                }
            }
            catch ( Exception e )
            {
                this.Error( e, "Get_ByParts() read {0} rows", listData.Count );
                throw;
            }
            return null;
        }

        /// <summary>
        /// Requests packets by number until getData returns null, then calls getData(-1) to release
        /// the supplier's data. It does not stop at a short packet, so the supplier must return
        /// null past the end, as Get_ByParts does. By the time of logging, i has already been
        /// advanced past the number passed in the failing call.
        /// </summary>
        public static List<T> Read_ByPart(Func<int, IEnumerable<T>> getData)
        {
            int i = 0;
            try
            {
                var list = new List<T>();
                IEnumerable<T> arr = null;
                while ((arr = getData(i++)) != null)
                {
                    list.AddRange(arr);
                }
                getData(-1);
                return list;
            }
            catch (Exception e)
            {
                LocalLogger.Error(e, "{0}.Read_ByPart() i = {1}", this_, i);
                throw;
            }
        }

        public event EventHandler<EventArgs<int, string>> Progress;
        public static List<T> Read_ByPart<TUser>(ReadDataDelegateEx<TUser> getData, TUser userData, Action<int> onProgress, int packetSize = DEFAULT_PACKET_SIZE)
        {
            // Collects all packets into one list and reports progress as an integer; the inner
            // loop's final null call reports 0.
            var list = new List<T>();
            Read_ByPart( getData, userData, (data, total, packetNo) =>
                {
                    OnProgress( onProgress, data, total, packetNo );
                    if ( data != null )
                        list.AddRange( data );
                }, packetSize );
            return list;
        }

        public T[] Get_ByParts(Func<IEnumerable<T>> getData, DataByPartInfo info)
        {
            // Adapter for suppliers that receive a DataByPartInfo: it reads PacketNo and
            // PacketSize from it and writes the record count back to Total.
            int total = 0;
            var retData = Get_ByParts(getData, info.PacketNo, out total, info.PacketSize);
            info.Total = total;
            return retData;

        }

        public static List<T> Read_ByPart(Func<DataByPartInfo, T[]> getData, int packetSize = DEFAULT_PACKET_SIZE)
        {
            var list = new List<T>();
            Read_ByPart( getData, new Action<T[]>( d =>
                {
                    list.AddRange( d );
                } ), packetSize );
            return list;
        }

        public static void Read_ByPart(Func<DataByPartInfo, T[]> getData, Action<T[]> onRead, int packetSize)
        {
            int i = 0;
            try
            {
                Requires.NotNull(getData, "getData");
                Requires.NotNull(onRead, "onRead");
                var info = new DataByPartInfo(packetSize);
                T[] arrT = null;
                // PacketNo is advanced after each packet, so the next request asks for the
                // following one. A packet shorter than PacketSize ends the loop without another
                // request: with 2500 records the third packet of 500 stops it, while with 2000
                // records a third request is made and returns null.
                while ((arrT = getData(info)) != null)
                {
                    info.PacketNo++;
                    i++;
                    onRead(arrT);
                    if (arrT.Length < info.PacketSize) break;
                }
                // The close request is sent even when the first request returned null.
                info.PacketNo = -1;
                getData(info); //закрываем операцию Get
            }
            catch ( Exception e )
            {
                LocalLogger.Error( e, "{0}.Read_ByPart() i = {1}", this_, i );
                throw;
            }
        }

        public static void Read_ByPart<TUser>(ReadDataDelegateEx<TUser> getData, TUser userData, Action<T[], int, int> onProgress, int packetSize)
        {
            int i = 0;
            try
            {
                Requires.NotNull(getData, "getData");
                Requires.NotNull(onProgress, "onProgress");
                var info = new DataByPartInfo(packetSize);
                T[] arrT = null;
                while ((arrT = getData(ref info, userData)) != null)
                {
                    info.PacketNo++;
                    i++;
                    // Receives a copy of the packet, the Total reported by the supplier, and the
                    // 1-based number of the packet just read.
                    onProgress(arrT.ToArray(), info.Total, info.PacketNo);
                    // The short-packet test uses the PacketSize of whatever info object getData
                    // left in place.
                    if (arrT.Length < info.PacketSize) break;
                }
                // A final call with null data and zeros marks the end of reading, before the close
                // request.
                onProgress(null, 0, 0);
                info.PacketNo = -1;
                getData(ref info, userData); //закрываем операцию Get
            }
            catch (Exception e)
            {
                LocalLogger.Error(e, "{0}.Read_ByPart() i = {1}", this_, i);
                throw;
            }
        }

        private static void OnProgress(Action<int> onProgress, T[] data, int total, int packageNo)
        {
            // Null data or a zero total, as sent by the end-of-read call, reports 0.
            if ( data == null || total == 0 )
            {
                onProgress( 0 );
                return;
            }
            // Adding 1 keeps k above zero for totals below 100. For example, a total of 2000 in
            // packets of 1000 gives k = 21, so packet 1 reports 1000*1/21 = 47 and packet 2
            // reports 2000/21 = 95.
            var k = total / 100 + 1;
            onProgress( data.Length * packageNo / k );
        }

        private void OnProgress(int percent, string text)
        {
            // Raises Progress only when it has a subscriber.
            if (Progress != null)
                Progress( this, new EventArgs<int, string>(percent, text));
        }

    }
}
