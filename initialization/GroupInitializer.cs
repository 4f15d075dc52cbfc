using System.Linq;
using MelleTra.Models;

namespace MelleTra.initialization
{
    /// <summary>
    /// 构建一个切片的完整属性树：Group → Company → WaterPlant → PumpStationChain，
    /// 各级泵站、机组、清水池与 PLC 的位置与 FieldMapping、DeviceResolver 的地址一致。
    /// </summary>
    public static class GroupInitializer
    {
        public static Group CreateFirstGroup()
        {
            var chain = new PumpStationChain { ChainName = "第一供水链" };
            chain.FirstLevel.Stations.Add(StationLevel1_Shenjing_Initializer.CreateShenjingStation(chain.ChainName).station);
            chain.SecondLevel.Stations.Add(StationLevel2_Gaolevel2_Initializer.CreateGaolevel2Station(chain.ChainName).station);
            chain.SecondLevel.Stations.Add(StationLevel2_Hanlevel2_Initializer.CreateHanlevel2Station(chain.ChainName).station);
            chain.ThirdLevel.Stations.Add(StationLevel3_HuangJueWan_Initializer.CreateHuangJuewanStation(chain.ChainName).station);
            chain.ThirdLevel.Stations.Add(StationLevel3_QinJiaGang_Initializer.CreateQinJiaGangStation(chain.ChainName).station);
            chain.ThirdLevel.Stations.Add(StationLevel3_LiShuWan_Initializer.CreateLiShuWanStation(chain.ChainName).station);

            AddPool(chain, "高二级清水池", new WaterPool_GaoErji0());
            AddPool(chain, "高二级1#清水池", new WaterPool_GaoErji1());
            AddPool(chain, "高二级2#清水池", new WaterPool_GaoErji2());
            AddPool(chain, "覃家岗清水池", new WaterPool_QinJiaGang());
            AddPool(chain, "梨树湾清水池", new WaterPool_LiShuwan0());
            AddPool(chain, "梨树湾1#清水池", new WaterPool_LiShuwan1());
            AddPool(chain, "梨树湾2#清水池", new WaterPool_LiShuwan2());
            AddPool(chain, "三级清水池", new WaterPool_ThirdLevel0());
            LinkChain(chain);

            var plant = new WaterPlant { PumpStationChain = [chain] };
            return new Group { CompanyList = [new Company { WaterFactoryList = [plant] }] };
        }

        private static void AddPool(PumpStationChain chain, string name, WaterPoolBase pool)
        {
            pool.Name = name;
            pool.Capacity = pool.Area * pool.MaxLevel;
            chain.WaterPools.AddPool(name, pool);
        }

        /// <summary>
        /// 连接 [JsonIgnore] 的引用（水池 → 泵站/子水池，深井 → 链）。
        /// 复制出来的切片（JSON 反序列化）没有这些引用，需要重新连接。
        /// </summary>
        public static void LinkChain(PumpStationChain chain)
        {
            var pools = chain.WaterPools;
            var shenjing = chain.FirstLevel.Stations[0] as Station_Shenjing;
            var gaoerji = chain.SecondLevel.Stations[0] as Station_Gaoerji;
            if (shenjing != null) shenjing.Chain = chain;
            if (pools.GaoErji0 is WaterPool_GaoErji0 gao0)
            {
                gao0.ShenjingStation = shenjing;
                gao0.GaoErjiStation = gaoerji;
                gao0.GaoErji1 = pools.GaoErji1 as WaterPool_GaoErji1;
                gao0.GaoErji2 = pools.GaoErji2 as WaterPool_GaoErji2;
            }
            if (pools.QinJiaGang is WaterPool_QinJiaGang qin)
            {
                qin.GaoErjiStation = gaoerji;
                qin.QinJiaGangStation = chain.ThirdLevel.Stations[1];
            }
            if (pools.LiShuwan0 is WaterPool_LiShuwan0 li0)
            {
                li0.GaoErjiStation = gaoerji;
                li0.LiShuwanStation = chain.ThirdLevel.Stations[2];
                li0.LiShuwan1 = pools.LiShuwan1 as WaterPool_LiShuwan1;
                li0.LiShuwan2 = pools.LiShuwan2 as WaterPool_LiShuwan2;
            }
            if (pools.ThirdLevel0 is WaterPool_ThirdLevel0 third)
            {
                third.GaoErjiStation = gaoerji;
                third.QinJiaGang = pools.QinJiaGang as WaterPool_QinJiaGang;
                third.LiShuwan0 = pools.LiShuwan0 as WaterPool_LiShuwan0;
            }
            chain.WaterPoolList = pools.GetAllPools().ToArray();
        }
    }
}
