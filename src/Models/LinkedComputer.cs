/*
 * Row model for a computer linked to the account, shown in an AntdUI table, with a change
 * notification on each property so that edits redraw the bound row.
 */
using AntdUI;
using System;

namespace GalneDor.Models
{
    public class LinkedComputer : NotifyProperty
    {
        long _id;
        DateTime _lastLoginTime;

        string _name;
        string _ip;
        CellLink[] _btns;


        /// <summary>
        /// Assigns fields directly, so construction raises no notifications; ip stays null until
        /// assigned, and the single "delete" button is the unlink action a table click handler can
        /// match by id.
        /// </summary>
        public LinkedComputer(long id, string name,DateTime lastLoginTime)
        {
            _name = name;
            _id = id;
            _lastLoginTime = lastLoginTime;
            _btns = [new CellButton("delete", "取消关联", TTypeMini.Error)
            {
                Ghost = true,
                BorderWidth = 1,
            }];
        }


        /// <summary>
        /// ClientId exposes the constructor's id, and computerName below exposes its name argument;
        /// both skip notification when the value is unchanged.
        /// </summary>
        public long ClientId
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(nameof(ClientId));
            }
        }

        public DateTime LastLoginTime
        {
            get => _lastLoginTime;
            set
            {
                if (_lastLoginTime == value) return;
                _lastLoginTime = value;
                OnPropertyChanged(nameof(LastLoginTime));
            }
        }

        public string computerName
        {
            get => _name;
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(computerName));
            }
        }
        public string ip
        {
            get => _ip;
            set
            {
                if (_ip == value) return;
                _ip = value;
                OnPropertyChanged(nameof(ip));
            }
        }

        public CellLink[] btns
        {
            get => _btns;
            set
            {
                _btns = value;
                OnPropertyChanged(nameof(btns));
            }
        }
    }
}
