/*
 * Row model for one print job in an AntdUI table. It holds the job ids, document name, submit time
 * and address, and raises NotifyProperty change notifications so that a bound table can refresh a
 * changed cell.
 */
using AntdUI;
using System;

namespace GalneDor.Models
{
    public class JobInfo : NotifyProperty
    {
        long _id;
        int _jobId;
        DateTime _submitTime;

        string _name;
        string _address;
        CellLink[] _btns;


        /// <summary>
        /// Assigns fields directly, so no notifications fire during creation; address stays null
        /// until set, and btns starts with one ghost error button whose id "delete" is what a
        /// cell-click handler can match to cancel the job.
        /// </summary>
        public JobInfo(long id, int jobId,string document, DateTime submitTime)
        {
            _name = document;
            _id = id;
            _jobId = jobId;
            _submitTime = submitTime;
            _btns = [new CellButton("delete", "取消打印", TTypeMini.Error)
            {
                Ghost = true,
                BorderWidth = 1,
            }];
        }


        public long Id
        {
            get => _id;
            set
            {
                // Setters return early on an equal value, so assigning the same value again raises
                // no event; btns has no such check and notifies on every assignment.
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public int JobId
        {
            get => _jobId;
            set
            {
                if (_jobId == value) return;
                _jobId = value;
                OnPropertyChanged(nameof(JobId));
            }
        }

        public DateTime submitTime
        {
            get => _submitTime;
            set
            {
                if (_submitTime == value) return;
                _submitTime = value;
                OnPropertyChanged(nameof(submitTime));
            }
        }

        public string name
        {
            get => _name;
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(name));
            }
        }
        public string address
        {
            get => _address;
            set
            {
                if (_address == value) return;
                _address = value;
                OnPropertyChanged(nameof(address));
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
