/*
 * Account holder data: optional user id, display name and department.
 */
namespace GalneDor.Models
{
    public class AccountInfo
    {
        public long? userId { get; set; }
        public string name { get; set; }
        public string deptName { get; set; }
    }
}
