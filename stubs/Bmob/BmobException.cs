// Cloud table service replacement (small working replacement): cn.bmob.exception, the error a call
// answers with (e.g. "object not found for <objectId>.").
using System;

namespace cn.bmob.exception
{
    public class BmobException : Exception
    {
        public BmobException(string message) : base(message) { }
        public BmobException(string message, Exception inner) : base(message, inner) { }
    }
}
