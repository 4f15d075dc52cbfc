/*
 * Holds the pools of the pumping chain in eight fixed slots and maps pool-name strings to those
 * slots. AddPool and GetPool go through the private name switches, so a pool is reachable by name
 * only when its key is one of the eight listed there. GetAllPools enumerates whichever slots are
 * filled. The slot properties can also be set directly, which bypasses the name checks.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("水池系统")]
    public class WaterPoolSystem
    {
        [DisplayName("设备地址")]
        public string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools";

        [DisplayName("二级供水清水池")]
        public WaterPoolBase GaoErji0 { get; set; }
        [DisplayName("二级供水1#清水池")]
        public WaterPoolBase GaoErji1 { get; set; }
        [DisplayName("二级供水2#清水池")]
        public WaterPoolBase GaoErji2 { get; set; }
        [DisplayName("三级供水B清水池")]
        public WaterPoolBase QinJiaGang { get; set; }
        [DisplayName("三级供水C1#清水池")]
        public WaterPoolBase LiShuwan1 { get; set; }
        [DisplayName("三级供水C2#清水池")]
        public WaterPoolBase LiShuwan2 { get; set; }
        [DisplayName("三级供水C清水池")]
        public WaterPoolBase LiShuwan0 { get; set; }
        [DisplayName("三级清水池")]
        public WaterPoolBase ThirdLevel0 { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public WaterPoolSystem()
        {
        }
        public WaterPoolSystem(PumpStationChain chain)
        {
        }

        /// <summary>
        /// 通过水池名称获取引用
        /// </summary>
        private WaterPoolBase GetPoolByName(string name)
        {
            // The keys differ from the DisplayName captions above, so a caption string finds
            // nothing. Any unknown name, including null, returns null.
            return name switch
            {
                "高二级清水池" => GaoErji0,
                "高二级1#清水池" => GaoErji1,
                "高二级2#清水池" => GaoErji2,
                "覃家岗清水池" => QinJiaGang,
                "梨树湾1#清水池" => LiShuwan1,
                "梨树湾2#清水池" => LiShuwan2,
                "梨树湾清水池" => LiShuwan0,
                "三级清水池" => ThirdLevel0,
                _ => null
            };
        }

        /// <summary>
        /// 通过水池名称设置引用
        /// </summary>
        private void SetPoolByName(string name, WaterPoolBase pool)
        {
            // Unknown names match no case and are dropped silently; a known name overwrites
            // whatever pool its slot held.
            switch (name)
            {
                case "高二级清水池":
                    GaoErji0 = pool;
                    break;
                case "高二级1#清水池":
                    GaoErji1 = pool;
                    break;
                case "高二级2#清水池":
                    GaoErji2 = pool;
                    break;
                case "覃家岗清水池":
                    QinJiaGang = pool;
                    break;
                case "梨树湾1#清水池":
                    LiShuwan1 = pool;
                    break;
                case "梨树湾2#清水池":
                    LiShuwan2 = pool;
                    break;
                case "梨树湾清水池":
                    LiShuwan0 = pool;
                    break;
                case "三级清水池":
                    ThirdLevel0 = pool;
                    break;
            }
        }

        /// <summary>
        /// 获取指定名称的水池
        /// </summary>
        public T GetPool<T>(string name) where T : WaterPoolBase
        {
            // Returns null both for an unknown name and for a pool that is not a T, so callers
            // cannot tell the two cases apart.
            return GetPoolByName(name) as T;
        }

        /// <summary>
        /// 添加水池
        /// </summary>
        public void AddPool(string name, WaterPoolBase pool)
        {
            // A null pool or a null or empty name is ignored, so AddPool cannot be used to clear a
            // slot.
            if (pool != null && !string.IsNullOrEmpty(name))
                SetPoolByName(name, pool);
        }

        /// <summary>
        /// 获取所有非null的水池
        /// </summary>
        public IEnumerable<WaterPoolBase> GetAllPools()
        {
            // This is a lazy iterator, so the slots are read when enumerated, not when called. Its
            // order puts LiShuwan0 before the 1# and 2# pools, unlike the declaration order.
            if (GaoErji0 != null) yield return GaoErji0;
            if (GaoErji1 != null) yield return GaoErji1;
            if (GaoErji2 != null) yield return GaoErji2;
            if (QinJiaGang != null) yield return QinJiaGang;
            if (LiShuwan0 != null) yield return LiShuwan0;
            if (LiShuwan1 != null) yield return LiShuwan1;
            if (LiShuwan2 != null) yield return LiShuwan2;
            if (ThirdLevel0 != null) yield return ThirdLevel0;
        }
    }
}
