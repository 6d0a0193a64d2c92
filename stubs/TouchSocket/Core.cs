// Stand-in for the TouchSocket library, which no registry here serves: the plug-in chain that
// src/Scan uses, with no network and no protocol.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TouchSocket.Core
{
    public interface ILog
    {
        void Info(string message);
    }

    public class ConsoleLogger : ILog
    {
        public void Info(string message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Result
    {
        public Result(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public static Result Success => new Result(true, "Success");

        public bool IsSuccess { get; }
        public string Message { get; }

        public override string ToString()
        {
            return Message;
        }
    }

    public class PluginEventArgs : EventArgs
    {
        private IEnumerator<Func<object, PluginEventArgs, Task>> m_handlers;
        private object m_sender;

        public Task InvokeNext()
        {
            return m_handlers != null && m_handlers.MoveNext() ? m_handlers.Current(m_sender, this) : Task.CompletedTask;
        }

        internal Task Start(object sender, IEnumerable<Func<object, PluginEventArgs, Task>> handlers)
        {
            m_sender = sender;
            m_handlers = handlers.GetEnumerator();
            return InvokeNext();
        }
    }

    public class PluginBase
    {
        public PluginManager PluginManager { get; internal set; }
    }

    public class PluginManager
    {
        private readonly Dictionary<Type, List<Func<object, PluginEventArgs, Task>>> m_handlers = new Dictionary<Type, List<Func<object, PluginEventArgs, Task>>>();

        public void Add(PluginBase plugin)
        {
            // Only the manager is set, and the plugin's own handlers are not registered, whereas
            // TouchSocket registers the plugin interfaces that the plugin implements; here, only
            // handlers added by type run.
            plugin.PluginManager = this;
        }

        public void Add(Type type, Func<object, PluginEventArgs, Task> handler)
        {
            if (!m_handlers.TryGetValue(type, out var handlers))
            {
                m_handlers[type] = handlers = new List<Func<object, PluginEventArgs, Task>>();
            }
            handlers.Add(handler);
        }

        public Task RaiseAsync(Type type, object resolver, object sender, PluginEventArgs e)
        {
            return m_handlers.TryGetValue(type, out var handlers) ? e.Start(sender, handlers.ToArray()) : Task.CompletedTask;
        }
    }
}
