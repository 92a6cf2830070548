/*
 * Builds attributes for a type-1 item of equip level 10 at each quality from 1 to 4. ShowItemAttr
 * must give 0, 1, 3 and 5 non-empty CRLF-separated lines, and itemLevel must stay unchanged.
 */
using System;
using Xunit;

public class EquipUtilsTests
{
    [Fact]
    public void AttributesFollowTheQuality()
    {
        // 白色: 无; 绿色: 1条普通; 黄色: 2条普通 + 1条极品; 红色: 2条普通 + 2条极品 + 1条红色
        int[] expected = { 0, 1, 3, 5 };
        for (int level = 1; level <= 4; level++)
        {
            Item item = new Item { itemType = 1, itemEquipLevel = 10, itemLevel = level };

            string attrs = EquipUtils.ShowItemAttr(EquipUtils.CreateEquipAttr(item, false));

            Assert.Equal(expected[level - 1], attrs.Split("\r\n", StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Equal(level, item.itemLevel);
        }
    }
}
