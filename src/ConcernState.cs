/*
 * Subscription flags for one instrument, with one slot per quote front for ten fronts; the
 * constructor sets every slot of all three arrays to the given value.
 */
namespace RalveBex
{
    //合约订阅状态，各标志按行情前置编号索引
    public class ConcernState
    {
        const int MdCount = 10;             //行情前置数量
        public string InstrumentID;         //合约代码
        public bool[] 是否订阅 = new bool[MdCount];
        public bool[] 订阅失败 = new bool[MdCount];
        public bool[] 订阅成功 = new bool[MdCount];

        public ConcernState(bool State)
        {
            for (int i = 0; i < MdCount; i++)
            {
                是否订阅[i] = State;
                订阅失败[i] = State;
                订阅成功[i] = State;
            }
        }
    }
}
