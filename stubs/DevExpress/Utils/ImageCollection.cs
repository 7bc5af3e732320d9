// Stand-in for part of the DevExpress WinForms suite: a list of images kept by a form, filled from a serialized stream in the form's resources.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

namespace DevExpress.Utils
{
    /// <summary>The images of an ImageCollection as stored in resources.</summary>
    [Serializable]
    public class ImageCollectionStreamer : ISerializable
    {
        private readonly List<Image> images = new List<Image>();

        public ImageCollectionStreamer()
        {
        }

        public ImageCollectionStreamer(IEnumerable<Image> images)
        {
            this.images.AddRange(images);
        }

        protected ImageCollectionStreamer(SerializationInfo info, StreamingContext context)
        {
            int count = info.GetInt32("Count");
            for (int i = 0; i < count; i++) images.Add((Image)info.GetValue("Image" + i, typeof(Image)));
        }

        public IList<Image> Images { get { return images; } }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Count", images.Count);
            for (int i = 0; i < images.Count; i++) info.AddValue("Image" + i, images[i], typeof(Image));
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly List<Image> images = new List<Image>();

        public ImageCollection()
        {
            ImageSize = new Size(16, 16);
        }

        public ImageCollection(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public Size ImageSize { get; set; }

        public List<Image> Images { get { return images; } }

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(images); }
            set
            {
                images.Clear();
                if (value != null) images.AddRange(value.Images);
            }
        }

        public void AddImage(Image image)
        {
            images.Add(image);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
