/*
 * Exercises the data adapter that FactoryHelper.Def creates and the AddressManager built on it,
 * against the shared in-process server. The users operator, sysdba and guest hold different
 * rights. The DataByPart, Get_LastWord and product version checks run without any server call.
 */
using System;
using System.Linq;
using IT.Address.Common.DTO;
using IT.Address.UC;
using IT.Data;
using Xunit;

namespace IT.Address.Tests
{
    /// <summary> The data adapter and its service client against the address server. </summary>
    [Collection("server")]
    public class ServiceTests
    {
        [Fact]
        public void ProductVersion_TheLoginSends_Parses()
        {
            // The product version string that the assembly reports must parse as 1.0.0.
            Assert.Equal(new Version(1, 0, 0), new Version(typeof(AddressManager).Assembly.GetStrProductVersion()));
        }

        [Fact]
        public void StreetEdit_IsRefusedForOthersThanSysdba()
        {
            using (var op = FactoryHelper.Def.Create_DA("operator", "x"))
            using (var sys = FactoryHelper.Def.Create_DA("sysdba", "x"))
            {
                var s = op.Get_Street(13);
                s.NAME = "Гоголя 2";
                s.State = DataState.Modified;
                // A refused edit returns false, and reading the street again still gives the old
                // name.
                Assert.False(op.Set_Street(ref s));
                Assert.Equal("Гоголя", op.Get_Street(13).NAME);

                // The same modified object is sent again, this time over the sysdba connection.
                Assert.True(sys.Set_Street(ref s));
                // A successful save resets State to Unchanged, and the new name is visible through
                // the operator's connection.
                Assert.Equal(DataState.Unchanged, s.State);
                Assert.Equal("Гоголя 2", op.Get_Street(13).NAME);
            }
        }

        [Fact]
        public void Login_OfAnUnknownUser_IsRefusedWithItsDescription()
        {
            using (var da = FactoryHelper.Def.Create_DA("guest", "x"))
            {
                var e = Assert.Throws<Exception>(() => da.Get_AddressStr(1));
                Assert.Equal("Нет прав на запуск программы", e.Message);
                // the refused channel isn't kept: the next call logs in again and is refused again
                e = Assert.Throws<Exception>(() => da.Get_AddressStr(1));
                Assert.Equal("Нет прав на запуск программы", e.Message);
            }
        }

        [Fact]
        public void AreaTree_ByName_BringsTheParentsForRegionAndDistrictFilters()
        {
            using (var da = FactoryHelper.Def.Create_DA("operator", "x"))
            {
                var am = new AddressManager(da, 0);
                // A name search fills Obl_List with the regions of the matching settlements, two
                // here, and Areas_GetString returns one entry for each.
                am.Areas_Find("петров");
                Assert.Equal(new[] { "Киевская", "Одесская" }, am.Obl_List.Select(a => a.NAME));
                Assert.Equal(2, am.Areas_GetString().Length);

                // Selecting the second region narrows the district list to one district and the
                // settlement string to one entry.
                am.Obl_Select(am.Obl_List[1]);
                Assert.Equal(new[] { "Беляевский" }, am.Rayon_List.Select(a => a.NAME));
                Assert.Equal("с. Петровка ,  Беляевский р-н ", am.Areas_GetString().Single().NAME_RUS);
            }
        }

        [Fact]
        public void DataByPart_ReadsAllPacketsAndClosesTheRead()
        {
            var server = new DataByPart<int>();
            // a short packet ends the read, a full last one costs one more call; -1 closes it
            foreach (var c in new[] { new { n = 3, packets = new[] { 0, 1, -1 } }, new { n = 4, packets = new[] { 0, 1, 2, -1 } } })
            {
                var data = Enumerable.Range(1, c.n).ToArray();
                var packets = new System.Collections.Generic.List<int>();
                // The packet size is 2. For n=3, packet 0 returns 1,2 and packet 1 returns only 3,
                // a short packet, so the read stops. For n=4, packets 0 and 1 are full, so packet
                // 2 comes back empty. In both cases a final call with -1 closes the read.
                var got = DataByPart<int>.Read_ByPart(info => { packets.Add(info.PacketNo); return server.Get_ByParts(() => data, info); }, 2);
                Assert.Equal(data, got);
                Assert.Equal(c.packets, packets);
            }
        }

        [Fact]
        public void LastWord_SplitsOnSpaceCommaDotAndHyphen()
        {
            // The trailing dot and the hyphen both count as separators, so the last word is St. A
            // string made only of separators gives null.
            Assert.Equal("St", UC_Base.Get_LastWord("12-3 Main St."));
            Assert.Null(UC_Base.Get_LastWord(" ,-"));
        }
    }
}
