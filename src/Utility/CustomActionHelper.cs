/*
 * Delays a search until typing pauses. Add stores the latest text and time and, when no poll is
 * running, starts one on a thread-pool task. The poll wakes every 400 ms. Once 800 ms have passed
 * since the last Add, it clears isAction, passes the stored text to CustomAction and ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Weather.Client.Utility
{
    /// <summary>
    /// 根据相应时间内停止相应的委托返回
    /// </summary>
    public class CustomActionHelper
    {
        private DateTime lastDateTime = DateTime.Now;
        private bool isAction;
        public Action<string> CustomAction;
        //搜索使用的值
        private string _city;
        private bool isCheck;
        /// <summary>
        /// 添加搜索内容
        /// </summary>
        /// <param name="city"></param>
        public void Add(string city)
        {
            _city = city;
            isAction = true;
            lastDateTime = DateTime.Now;
            if (!isCheck)
            {
                isCheck = true;
                CheckTime();
            }
        }
        /// <summary>
        /// 开始监查并执行搜索
        /// </summary>
        public void CheckTime()
        {
            Task.Run(() =>
            {
                while (isAction)
                {
                    // Example: Adds at 0 ms and 500 ms fire the action once, on the first check
                    // after 1300 ms, with the second text.
                    if (lastDateTime.AddMilliseconds(800) < DateTime.Now)
                    {
                        isAction = false;
                        CustomAction?.Invoke(_city);
                    }
                    Thread.Sleep(400);
                }
                isCheck = false;
            });
        }
    }
}
