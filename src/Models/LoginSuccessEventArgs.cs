/*
 * Event arguments describing a successful login: user identity, department, account, item list and
 * whether automatic login was requested.
 */
using System;
using System.Collections.Generic;

namespace GalneDor.Models
{
    public class LoginSuccessEventArgs : EventArgs
    {
        public long? UserId { get; set; }
        public string Name { get; set; }
        public string Dept { get; set; }
        public string Account { get; set; }
        public List<string> Items { get; set; }
        public bool RememberMe { get; set; }   // 自动登录标志
    }
}
