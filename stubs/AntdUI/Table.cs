// Stand-in for the AntdUI library, which no registry here serves: the table cell types and the
// change notification that the models in src/Models use.
using System.ComponentModel;

namespace AntdUI
{
    public class NotifyProperty : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class CellLink
    {
        public CellLink(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; }
        public string Text { get; }
    }

    public class CellButton : CellLink
    {
        public CellButton(string id, string text, TTypeMini type) : base(id, text)
        {
            Type = type;
        }

        public TTypeMini Type { get; }
        public bool Ghost { get; set; }
        public float BorderWidth { get; set; }
        public string Tooltip { get; set; }
    }

    public class CellBadge
    {
    }
}
