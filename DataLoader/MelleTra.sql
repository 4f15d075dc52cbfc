-- Schema of the database MelleTra: the hourly warehouse, the 高二级 operating-point table and the
-- views the data layer reads. Pressures in MPa, flows in m³/h. Bins: pressures 0.01 MPa, river
-- level 0.1 m, flows 500 (高二级) or 100 (覃家岗) m³/h; standard deviations are population ones.
-- Numbers are FLOAT, not REAL, which Mono.Data.Sqlite would read as Single.

CREATE TABLE V_1_DataWarehouse (
    [时间] DATETIME PRIMARY KEY,
    -- 管网监测点
    [杨双路瞬时流量] FLOAT, [白马凼瞬时流量] FLOAT, [上桥DN700流量] FLOAT, [上桥DN600流量] FLOAT,
    [李子坝压力] FLOAT, [风鸣山压力] FLOAT, [三角碑压力] FLOAT, [渝碚路压力] FLOAT, [天星桥压力] FLOAT,
    [杨双路压力] FLOAT, [白马凼压力] FLOAT, [上桥DN600压力] FLOAT,
    -- 深井泵站
    [深井1#河床液位] FLOAT,
    [!深井1#机组状态] INTEGER, [!深井2#机组状态] INTEGER, [!深井3#机组状态] INTEGER, [!深井4#机组状态] INTEGER,
    [深井取水总瞬时流量] FLOAT, [深井总出水瞬时流量合计] FLOAT, [!深井运行台数] INTEGER, [!深井出水流量数据异常] INTEGER,
    -- 高二级泵站 (运行工况 like '2大1小': units 1-3, 5, 6 大, unit 4 小; '0' when all stop)
    [高二级1#清水池液位] FLOAT, [高二级1#清水池运行状态] INTEGER,
    [高二级2#清水池液位] FLOAT, [高二级2#清水池运行状态] INTEGER, [!高二级2#现存水量变化] FLOAT,
    [高二级1#总出水瞬时流量] FLOAT, [高二级2#总出水瞬时流量] FLOAT,
    [!高二级总出水瞬时流量合计] FLOAT, [高二级总出水瞬时流量合计] FLOAT, [!高二级目标水量] FLOAT,
    [高二级1#机组状态] INTEGER, [高二级2#机组状态] INTEGER, [高二级3#机组状态] INTEGER,
    [高二级4#机组状态] INTEGER, [高二级5#机组状态] INTEGER, [高二级6#机组状态] INTEGER,
    [!高二级运行台数] INTEGER, [!高二级运行工况] TEXT,
    [高二级出水总压力] FLOAT, [高二级出口压力] FLOAT, [!高二级阻力系数] FLOAT, [!高二级出水流量数据异常] INTEGER,
    [!二级区域用户用水量] INTEGER,
    -- 汉渝路泵站
    [汉渝路出水压力_新] FLOAT, [汉渝路车间出水瞬时流量] FLOAT,
    [汉渝路车间1#运行状态] INTEGER, [汉渝路车间2#运行状态] INTEGER, [汉渝路车间3#运行状态] INTEGER,
    [!汉渝路车间运行台数] INTEGER,
    -- 黄桷湾泵站
    [黄桷湾进水压力] FLOAT, [黄桷湾出水压力] FLOAT, [黄桷湾出水瞬时流量] FLOAT,
    [黄桷湾机组1状态] INTEGER, [黄桷湾机组2状态] INTEGER, [黄桷湾机组3状态] INTEGER,
    -- 覃家岗泵站 (进水压力 is the 高二级 end pressure; 歌乐山歌一级进水压力 is 覃家岗's own)
    [覃家岗进水压力] FLOAT, [覃家岗出水压力] FLOAT, [覃家岗出水瞬时流量] FLOAT, [!覃家岗用户用水量] INTEGER,
    [覃家岗清水池水位] FLOAT,
    [覃家岗机组1状态] INTEGER, [覃家岗机组2状态] INTEGER, [覃家岗机组3状态] INTEGER,
    [歌乐山歌一级进水压力] FLOAT, [歌乐山歌一级出水流量] FLOAT,
    -- 梨树湾泵站
    [梨树湾1#水位] FLOAT, [梨树湾1#清水池运行状态] INTEGER, [梨树湾2#水位] FLOAT, [梨树湾2#清水池运行状态] INTEGER,
    [梨树湾出水压力] FLOAT, [梨树湾送水流量] FLOAT,
    [梨树湾1#运行状态] INTEGER, [梨树湾2#运行状态] INTEGER, [梨树湾3#运行状态] INTEGER
);

CREATE TABLE t_高二级_全局工况点 (
    工况 TEXT, 压力 FLOAT, 流量 FLOAT, 阻力系数 FLOAT, 平衡压力 FLOAT, 偏差 FLOAT,
    泵样本 INTEGER, 阻力样本 INTEGER, 典型R FLOAT, 历史平均末端压力 FLOAT
);

-- One row per hour for each station, under short names; R = outlet flow / users' use.
CREATE VIEW v_高二级_样本 AS
SELECT [时间] AS 时间, [!高二级运行工况] AS 工况, [!高二级总出水瞬时流量合计] AS Q, [高二级出水总压力] AS P,
    [覃家岗进水压力] AS 末端P, [!二级区域用户用水量] AS 用水量, [!高二级总出水瞬时流量合计] / [!二级区域用户用水量] AS R
FROM V_1_DataWarehouse;

-- 覃家岗 工况: unit 1 is 大, units 2 and 3 are 小, e.g. '1大', '2小', '1大1小'; '0' when all stop.
CREATE VIEW v_覃家岗_样本 AS
SELECT 时间, CASE WHEN 大 + 小 = 0 THEN '0' WHEN 小 = 0 THEN 大 || '大' WHEN 大 = 0 THEN 小 || '小' ELSE 大 || '大' || 小 || '小' END AS 工况,
    Q, P, 末端P, 用水量, R, CASE WHEN R < 0.65 THEN 'R<0.65(欠压)' WHEN R < 1.15 THEN '0.65~1.15(均压)' ELSE 'R>1.15(高压)' END AS R区间
FROM (SELECT [时间] AS 时间, [覃家岗机组1状态] AS 大, [覃家岗机组2状态] + [覃家岗机组3状态] AS 小,
    [覃家岗出水瞬时流量] AS Q, [覃家岗出水压力] AS P, [歌乐山歌一级进水压力] AS 末端P,
    [!覃家岗用户用水量] AS 用水量, [覃家岗出水瞬时流量] / [!覃家岗用户用水量] AS R
    FROM V_1_DataWarehouse);

CREATE VIEW v_高二级_泵特性 AS
SELECT 工况 AS 运行工况, ROUND(P, 2) AS 压力区间, COUNT(*) AS 样本数, AVG(Q) AS 平均流量,
    sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量
FROM v_高二级_样本 WHERE 工况 <> '0' AND Q > 0 AND P > 0
GROUP BY 工况, ROUND(P, 2);

-- S = (outlet - end pressure) / Q², stored times 1e10 as the callers expect.
CREATE VIEW v_高二级_管网阻力 AS
SELECT CAST(Q / 500 AS INTEGER) * 500.0 AS 流量区间起始, CAST(Q / 500 AS INTEGER) * 500.0 + 500 AS 流量区间结束,
    COUNT(*) AS 样本数, AVG(S) AS 平均S, sqrt(max(0, AVG(S * S) - AVG(S) * AVG(S))) AS 标准差, MIN(S) AS 最小S, MAX(S) AS 最大S
FROM (SELECT Q, (P - 末端P) / (Q * Q) * 1e10 AS S FROM v_高二级_样本 WHERE 工况 <> '0' AND Q > 0 AND P > 末端P)
GROUP BY CAST(Q / 500 AS INTEGER);

CREATE VIEW v_深井泵特征曲线统计表 AS
SELECT 水位 AS 水位区间, 台数 AS 运行台数, COUNT(*) AS 样本数, AVG(Q) AS 平均流量,
    sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量
FROM (SELECT ROUND([深井1#河床液位], 1) AS 水位, [!深井运行台数] AS 台数, [深井取水总瞬时流量] AS Q FROM V_1_DataWarehouse)
WHERE 台数 > 0 AND Q > 0 AND 水位 IS NOT NULL
GROUP BY 水位, 台数;

CREATE VIEW v_高二级R_偏差分析 AS
SELECT 工况, COUNT(*) AS 样本数, AVG(R) AS 典型R, MIN(R) AS 最小R, MAX(R) AS 最大R,
    sqrt(max(0, AVG(R * R) - AVG(R) * AVG(R))) AS R标准差, AVG(Q) AS 平均出水流量, AVG(P) AS 平均出水压力,
    AVG(末端P) AS 平均末端压力, AVG(用水量) AS 平均用户用水量, sqrt(max(0, AVG(R * R) - AVG(R) * AVG(R))) / AVG(R) AS R变异系数
FROM v_高二级_样本 WHERE 工况 <> '0' AND R > 0
GROUP BY 工况;

-- 压差 = outlet pressure - end pressure.
CREATE VIEW v_高二级_压差特性曲线统计表 AS
SELECT 工况, ROUND(P - 末端P, 2) AS 压差区间, AVG(Q) AS 平均流量, AVG(P) AS 平均压力, COUNT(*) AS 样本数,
    MIN(Q) AS 最小流量, MAX(Q) AS 最大流量
FROM v_高二级_样本 WHERE 工况 <> '0' AND Q > 0 AND P - 末端P IS NOT NULL
GROUP BY 工况, ROUND(P - 末端P, 2);

CREATE VIEW v_lanmelio_泵特性 AS
SELECT ROUND(P, 2) AS 压力区间, 工况 AS 运行工况, COUNT(*) AS 样本数, AVG(Q) AS 平均流量, AVG(P) AS 平均出水压力,
    AVG(用水量) AS 平均用户用水量, sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量,
    AVG(R) AS 典型R, R区间
FROM v_覃家岗_样本 WHERE 工况 <> '0' AND R > 0 AND P > 0
GROUP BY 工况, ROUND(P, 2), R区间;

-- S = (outlet - end pressure) / Q², as it is (about 1e-7).
CREATE VIEW v_lanmelio_等效阻力 AS
SELECT 工况, CAST(Q / 100 AS INTEGER) * 100.0 AS 流量区间起始, CAST(Q / 100 AS INTEGER) * 100.0 + 100 AS 流量区间结束,
    COUNT(*) AS 样本数, AVG(S) AS 平均S, sqrt(max(0, AVG(S * S) - AVG(S) * AVG(S))) AS 标准差, MIN(S) AS 最小S, MAX(S) AS 最大S
FROM (SELECT 工况, Q, (P - 末端P) / (Q * Q) AS S FROM v_覃家岗_样本 WHERE 工况 <> '0' AND Q > 0 AND P > 末端P)
GROUP BY 工况, CAST(Q / 100 AS INTEGER);

CREATE VIEW v_覃家岗R_偏差分析 AS
SELECT 工况, R区间, COUNT(*) AS 样本数, AVG(R) AS 典型R, MIN(R) AS 最小R, MAX(R) AS 最大R,
    sqrt(max(0, AVG(R * R) - AVG(R) * AVG(R))) AS R标准差, AVG(Q) AS 平均出水流量, AVG(P) AS 平均出水压力,
    AVG(末端P) AS 平均末端压力, AVG(用水量) AS 平均用户用水量, sqrt(max(0, AVG(R * R) - AVG(R) * AVG(R))) / AVG(R) AS R变异系数
FROM v_覃家岗_样本 WHERE 工况 <> '0' AND R > 0
GROUP BY 工况, R区间;

CREATE VIEW v_lanmelio_泵特性_末端压力 AS
SELECT ROUND(末端P, 2) AS 末端压力区间, 工况 AS 运行工况, COUNT(*) AS 样本数, AVG(Q) AS 平均流量, AVG(P) AS 平均出水压力,
    AVG(用水量) AS 平均用户用水量, sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量,
    AVG(R) AS 典型R, R区间
FROM v_覃家岗_样本 WHERE 工况 <> '0' AND R > 0 AND 末端P IS NOT NULL
GROUP BY 工况, ROUND(末端P, 2), R区间;

-- A change of 工况 between neighbouring hours, neither of them '0': the mean change of end pressure,
-- by the band of the end pressure before it. Fewer than 3 samples count as 缺失 (the caller skips them).
CREATE VIEW v_lanmelio_换车末端压力修正 AS
WITH 区间(编号, 起, 止, 名) AS (VALUES (0, 0.0, 0.15, '<0.15'), (1, 0.15, 0.2, '0.15~0.2'),
    (2, 0.2, 0.25, '0.2~0.25'), (3, 0.25, 0.3, '0.25~0.3'), (4, 0.3, 1.0, '≥0.3'))
SELECT 上一工况, 当前工况, 编号 AS 区间编号, 起 AS 区间起, 止 AS 区间止, 名 AS 区间名, COUNT(*) AS 样本数,
    AVG(末端P - 上一末端P) AS 修正Δ, CASE WHEN COUNT(*) >= 3 THEN '历史数据' ELSE '缺失' END AS 数据来源
FROM (SELECT LAG(工况) OVER (ORDER BY 时间) AS 上一工况, 工况 AS 当前工况,
        LAG(末端P) OVER (ORDER BY 时间) AS 上一末端P, 末端P FROM v_覃家岗_样本)
    JOIN 区间 ON 上一末端P >= 起 AND 上一末端P < 止
WHERE 上一工况 <> 当前工况 AND 上一工况 <> '0' AND 当前工况 <> '0' AND 末端P IS NOT NULL
GROUP BY 上一工况, 当前工况, 编号;
