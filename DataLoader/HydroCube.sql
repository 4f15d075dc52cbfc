-- Schema of the database HydroCube: a warehouse of 10-minute rows (columns as in MelleTra's
-- V_1_DataWarehouse) and the three _10min views over it. Pressures in MPa, flows in m³/h; end
-- pressures binned by 0.01 MPa, 高二级 flows by 500 m³/h; standard deviations are population ones.

CREATE TABLE V_10min_DataWarehouse (
    [时间] DATETIME PRIMARY KEY,
    -- 高二级 (运行工况 like '2大1小'; its end pressure is 覃家岗进水压力)
    [!高二级运行工况] TEXT, [!高二级总出水瞬时流量合计] FLOAT, [高二级出水总压力] FLOAT, [覃家岗进水压力] FLOAT,
    -- 覃家岗 (unit 1 大, units 2 and 3 小; its end pressure is 歌乐山歌一级进水压力)
    [覃家岗机组1状态] INTEGER, [覃家岗机组2状态] INTEGER, [覃家岗机组3状态] INTEGER,
    [覃家岗出水瞬时流量] FLOAT, [覃家岗出水压力] FLOAT, [歌乐山歌一级进水压力] FLOAT
);

CREATE VIEW v_lanmelio_泵特性_末端压力_10min AS
SELECT ROUND(末端P, 2) AS 末端压力区间, 工况 AS 运行工况, COUNT(*) AS 样本数, AVG(Q) AS 平均流量, AVG(P) AS 平均出水压力,
    sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量
FROM (SELECT CASE WHEN 大 + 小 = 0 THEN '0' WHEN 小 = 0 THEN 大 || '大' WHEN 大 = 0 THEN 小 || '小' ELSE 大 || '大' || 小 || '小' END AS 工况,
        Q, P, 末端P
    FROM (SELECT [覃家岗机组1状态] AS 大, [覃家岗机组2状态] + [覃家岗机组3状态] AS 小, [覃家岗出水瞬时流量] AS Q,
        [覃家岗出水压力] AS P, [歌乐山歌一级进水压力] AS 末端P FROM V_10min_DataWarehouse))
WHERE 工况 <> '0' AND Q > 0 AND 末端P IS NOT NULL
GROUP BY 工况, ROUND(末端P, 2);

CREATE VIEW v_高二级_泵特性_末端压力_10min AS
SELECT ROUND(末端P, 2) AS 末端压力区间, 工况 AS 运行工况, COUNT(*) AS 样本数, AVG(Q) AS 平均流量, AVG(P) AS 平均出水压力,
    sqrt(max(0, AVG(Q * Q) - AVG(Q) * AVG(Q))) AS 标准差, MIN(Q) AS 最小流量, MAX(Q) AS 最大流量
FROM (SELECT [!高二级运行工况] AS 工况, [!高二级总出水瞬时流量合计] AS Q, [高二级出水总压力] AS P, [覃家岗进水压力] AS 末端P
    FROM V_10min_DataWarehouse)
WHERE 工况 <> '0' AND Q > 0 AND 末端P IS NOT NULL
GROUP BY 工况, ROUND(末端P, 2);

-- S = (outlet - end pressure) / Q², stored times 1e10 like MelleTra's v_高二级_管网阻力.
CREATE VIEW v_高二级_等效阻力_10min AS
SELECT 工况, CAST(Q / 500 AS INTEGER) * 500.0 AS 流量区间起始, CAST(Q / 500 AS INTEGER) * 500.0 + 500 AS 流量区间结束,
    COUNT(*) AS 样本数, AVG(S) AS 平均S, sqrt(max(0, AVG(S * S) - AVG(S) * AVG(S))) AS 标准差, MIN(S) AS 最小S, MAX(S) AS 最大S
FROM (SELECT [!高二级运行工况] AS 工况, [!高二级总出水瞬时流量合计] AS Q,
        ([高二级出水总压力] - [覃家岗进水压力]) / ([!高二级总出水瞬时流量合计] * [!高二级总出水瞬时流量合计]) * 1e10 AS S
    FROM V_10min_DataWarehouse WHERE [!高二级总出水瞬时流量合计] > 0 AND [高二级出水总压力] > [覃家岗进水压力])
WHERE 工况 <> '0'
GROUP BY 工况, CAST(Q / 500 AS INTEGER);
