namespace BRARORIA.BLL.Extend
{
    /// <summary>
    /// 业务逻辑基类，规则脚本中的别名 bll
    /// </summary>
    public class BaseBussnies
    {
    }
}
