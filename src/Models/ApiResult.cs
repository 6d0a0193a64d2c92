/*
 * Generic response envelope: status code, success flag, message and typed payload.
 */
namespace GalneDor.Models
{
    public class ApiResult<T>
    {
        public int code { get; set; }

        public bool ok { get; set; }

        public string msg { get; set; }

        public T data { get; set; }
    }
}
