/*
 * Table row model for one printer in an AntdUI list. It holds selection flags, the displayed
 * title, an online badge, an enabled flag and the address. Its action buttons are chosen once,
 * from the state code given at construction. Every property except id raises a change
 * notification; most skip it when the value is unchanged, while online and btns notify on each
 * assignment.
 */
using AntdUI;

namespace GalneDor.Models
{
    public class SharedPrinterInfo : NotifyProperty
    {

        bool _check;
        bool _radio;
        bool _checkTitle;

        string _title;
        string _name;

        CellBadge _online;

        bool _enable;
        string _printerIP;

        CellLink[] _btns;
        /// <summary>
        /// 0 主机未安装打印机 1共享打印机 其他 本地打印机
        /// </summary>
        /// <param name="name"></param>
        /// <param name="state"></param>
        public SharedPrinterInfo(string name, int state, string ip, string remark = null)
        {
            // name goes through its setter, which raises a notification during construction, while
            // the other values are written straight to their fields.
            this.name = name;
            _printerIP = ip;
            // A remark adds a second line: name "P1" with remark "3F" gives the title "P1\r\n3F";
            // a null or empty remark leaves the name alone.
            _title = string.IsNullOrEmpty(remark) ? name : $"{name}\r\n{remark}";

            // State 0 yields one add button, state 1 a view button plus a properties button, and
            // any other value, negatives included, a single open button; the ids btnAdd, btnOpen,
            // btnMono and btnScan are what click handlers can match.
            if (state == 0)
            {
                _btns =new CellLink[] { new CellButton("btnAdd", "添加", TTypeMini.Primary)
                {
                    Ghost = true,
                    BorderWidth = 1,
                }};
            }
            else if(state == 1)
            {
                _btns = new CellLink[]
                {
                    new CellButton("btnOpen", "查看", TTypeMini.Success)
                    {
                        Ghost = true,
                        BorderWidth = 1,
                    },
                    new CellButton("btnMono", "属性", TTypeMini.Warn)
                    {
                        Ghost = true,
                        BorderWidth = 1,
                        Tooltip = "打开打印机属性，点击首选项，可修改默认黑白"
                    }
                };
            }
            else
            {
                _btns = new CellLink[]
                {
                    new CellButton("btnScan", "打开", TTypeMini.Success)
                    {
                        Ghost = true,
                        BorderWidth = 1,
                    }
                };
            }


        }

        /// <summary>
        /// id is a plain auto-property, so changing it raises no notification.
        /// </summary>
        public int id { get; set; }
        public bool check
        {
            get => _check;
            set
            {
                if (_check == value) return;
                _check = value;
                OnPropertyChanged(nameof(check));
            }
        }

        public bool radio
        {
            get => _radio;
            set
            {
                if (_radio == value) return;
                _radio = value;
                OnPropertyChanged(nameof(radio));
            }
        }

        public bool checkTitle
        {
            get => _checkTitle;
            set
            {
                if (_checkTitle == value) return;
                _checkTitle = value;
                OnPropertyChanged(nameof(checkTitle));
            }
        }
        public string title
        {
            get => _title;
            set
            {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged(nameof(title));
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
        /// <summary>
        /// online has no initial value and stays null until assigned, and enable starts false.
        /// </summary>
        public CellBadge online
        {
            get => _online;
            set
            {
                _online = value;
                OnPropertyChanged(nameof(online));
            }
        }
        public bool enable
        {
            get => _enable;
            set
            {
                if (_enable == value) return;
                _enable = value;
                OnPropertyChanged(nameof(enable));
            }
        }
        public string printerIp
        {
            get => _printerIP;
            set
            {
                if (_printerIP == value) return;
                _printerIP = value;
                OnPropertyChanged(nameof(printerIp));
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
