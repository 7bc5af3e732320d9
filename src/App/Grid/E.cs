using System.Collections.Generic;
using System.Drawing;
using Matching;

namespace App.Grid
{
    /// <summary>
    /// The scheduler's resource list (SchedulerForm.BindStorage binds it as the storage's
    /// Resources through App.Index.GridDataSource). Its columns are the ones the resource mappings
    /// name: caption, id, image and colour. It holds the one resource, id 1, that
    /// SchedulerForm.CreateAppointment gives every appointment, so the appointments show.
    /// </summary>
    public class E : ITableData
    {
        private class Resource
        {
            public string Caption;
            public int Id;
            public Image Image;
            public Color Color;
        }

        private readonly List<Resource> resources = new List<Resource>();

        public E()
        {
            Resource resource = new Resource();
            // The resource has no caption of its own: "" (SchedulerForm.BindStorage, Caption mapping).
            resource.Caption = "";
            resource.Id = 1;
            resource.Color = Color.Empty;
            resources.Add(resource);
        }

        public object GetData(int row, int column)
        {
            Resource resource = resources[row];
            switch (column)
            {
                case 0:
                    return resource.Caption;
                case 1:
                    return resource.Id;
                case 2:
                    return resource.Image;
                default:
                    return resource.Color;
            }
        }

        public void SetData(object value, int row, int column)
        {
            Resource resource = resources[row];
            switch (column)
            {
                case 0:
                    resource.Caption = (string)value;
                    break;
                case 1:
                    resource.Id = (int)value;
                    break;
                case 2:
                    resource.Image = value as Image;
                    break;
                default:
                    resource.Color = value is Color ? (Color)value : Color.Empty;
                    break;
            }
        }

        public int RecordCount
        {
            get { return resources.Count; }
        }

        public int ColumnCount
        {
            get { return 4; }
        }

        /// <summary>
        /// The names SchedulerForm.BindStorage maps: Caption, Id, Image and Color.
        /// </summary>
        public string GetColumnName(int column)
        {
            switch (column)
            {
                case 0:
                    return UiText.aby();
                case 1:
                    return UiText.abZ();
                case 2:
                    return UiText.abz();
                default:
                    return UiText.aCA();
            }
        }
    }
}
