using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Mindly
{
    /// <summary>
    /// 对外提供的mindly的展示分支
    /// </summary>
    public interface IViewerBranch
    {
        /// <summary>
        /// 设置分支数据
        /// 设置后，即可正常展示
        /// </summary>
        /// <param name="centerNode">以某个节点作为branch的根节点（当成branch进行展示）</param>
        /// <param name="radiusList">子节点的展开半径。
        /// 集合里会有N个子集，
        /// list[0]里存的是所有子节点在屏幕上的展开半径（从第一个子节点到最后一个子节点）
        /// list[1]里存的是所有子节点的子节点的半径，以此类推
        /// </param>
        void SetBranchData(IMindlyNode centerNode, IEnumerable<double> radiusList);
    }
}
