using System;
using System.ComponentModel;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi调用完成参数类。
    /// </summary>
    public class MidiInvokeCompletedArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// 创建 Midi 调用完成参数类。
        /// </summary>
        /// <param name="method">方法。</param>
        /// <param name="args">参数。</param>
        /// <param name="result">执行结果。</param>
        /// <param name="err">错误异常。</param>
        public MidiInvokeCompletedArgs(Delegate method, object[] args, object result, Exception err)
            : base(err, false, null)
        {
            // The method, arguments and result are kept as given; the error goes to the base class
            // Error property.
            this.Method = method;
            this.Args = args;
            this.Result = result;
        }

        /// <summary>
        /// 方法对象。
        /// </summary>
        public Delegate Method { get; }

        /// <summary>
        /// 方法参数。
        /// </summary>
        public object[] Args { get; }

        /// <summary>
        /// 执行结果。
        /// </summary>
        public object Result { get; }
    }
}
