// Stand-in for the maker's AbLog library, which no registry serves: the log interface that the
// program calls.
using System;

namespace AbLog.Commons.Interfaces
{
    public interface IAbLog
    {
        void Debug(object message);
        void Info(object message);
        void Error(object message);
        void Error(object message, Exception exception);
    }
}
