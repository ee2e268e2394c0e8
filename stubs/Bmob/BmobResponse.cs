// Cloud table service replacement (small working replacement): cn.bmob.response, what Create, Update and
// Find answer.
using System.Collections.Generic;

namespace cn.bmob.response
{
    /// <summary>Answer of Create: the new row's id and time.</summary>
    public class CreateCallbackData
    {
        public string objectId { get; internal set; }
        public string createdAt { get; internal set; }
    }

    /// <summary>Answer of Update: the row's new update time.</summary>
    public class UpdateCallbackData
    {
        public string updatedAt { get; internal set; }
    }

    /// <summary>Answer of Find: the rows found, in order.</summary>
    public class QueryCallbackData<T>
    {
        public List<T> results { get; internal set; }
    }
}
