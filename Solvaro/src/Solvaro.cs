using Common;

namespace Solvaro
{
    public enum FuncStyle
    {
        /// <summary>
        /// Values are explicit, so declaration order does not change them.
        /// </summary>
        Reserve = 0,
        SerialWrite = 1,//指针指向当前数据
        SerialRead = 2,//返回当前数据,并把指针指向下一个数据
        ModeA = 3,//返回起止点之间的最值
        Unknown = 6,

        Identify = 4,
        Error = 5,//返回硬件诊断信息: 电池/输出电压/输出电流/温度
    }

    //扫描基值的规则
    public enum ParamStyle
    {
        Frequence = 0,//ICP-MS取应用方法
    }
}
