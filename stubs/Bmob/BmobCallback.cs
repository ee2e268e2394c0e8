// Cloud table service replacement (small working replacement): cn.bmob.http, the callback a call answers
// through, a later frame: the answer, or null and the error.
namespace cn.bmob.http
{
    public delegate void BmobCallback<T>(T resp, cn.bmob.exception.BmobException exception);
}
