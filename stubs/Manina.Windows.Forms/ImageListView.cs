/*
 * Stand-in for the ImageListView thumbnail list control (namespace Manina.Windows.Forms). It holds
 * only what the toolkit's image list calls, on Windows Forms' own controls: a ListView in large-icon
 * view whose items show their image as a thumbnail (the error image when they have none), with the
 * object each item stands for as VirtualItemKey, selection, scrolling to an item and a
 * SelectionChanged event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    /// <summary>A list of thumbnails.</summary>
    public class ImageListView : UserControl
    {
        private static readonly Size TailleVignette = new Size(96, 96);

        private readonly ListView _liste;
        private readonly ImageList _vignettes;

        public ImageListView()
        {
            _vignettes = new ImageList { ImageSize = TailleVignette, ColorDepth = ColorDepth.Depth32Bit };
            _liste = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.LargeIcon,
                LargeImageList = _vignettes,
                HideSelection = false,
                MultiSelect = true
            };
            _liste.SelectedIndexChanged += (sender, e) => OnSelectionChanged(EventArgs.Empty);
            _liste.ColumnWidthChanging += (sender, e) => { if (!AllowColumnResize) { e.Cancel = true; e.NewWidth = _liste.Columns[e.ColumnIndex].Width; } };
            Controls.Add(_liste);
            Items = new ImageListViewItemCollection(this);
            AllowColumnResize = true;
        }

        /// <summary>The items, in display order.</summary>
        public ImageListViewItemCollection Items { get; private set; }

        /// <summary>The selected items, in display order.</summary>
        public ReadOnlyCollection<ImageListViewItem> SelectedItems
        {
            get { return Items.Where(i => i.Selected).ToList().AsReadOnly(); }
        }

        /// <summary>Whether the user may resize columns.</summary>
        public bool AllowColumnResize { get; set; }

        /// <summary>The thumbnail of items that have no image.</summary>
        public Image ErrorImage { get; set; }

        /// <summary>Raised when the selection changes.</summary>
        public event EventHandler SelectionChanged;

        public void ClearSelection()
        {
            _liste.SelectedItems.Clear();
        }

        public void EnsureVisible(int index)
        {
            _liste.EnsureVisible(index);
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        internal ListViewItem Ajouter(ImageListViewItem item)
        {
            _vignettes.Images.Add(Vignette(item.Image ?? ErrorImage));
            return _liste.Items.Add(new ListViewItem(item.Text ?? string.Empty, _vignettes.Images.Count - 1) { Tag = item });
        }

        internal IEnumerable<ImageListViewItem> Lister()
        {
            return _liste.Items.Cast<ListViewItem>().Select(l => (ImageListViewItem)l.Tag);
        }

        /// <summary>The image reduced to fit the thumbnail size, centred, its proportions kept.</summary>
        private static Image Vignette(Image image)
        {
            Bitmap vignette = new Bitmap(TailleVignette.Width, TailleVignette.Height);
            if (image == null)
                return vignette;
            float rapport = Math.Min(TailleVignette.Width / (float)image.Width, TailleVignette.Height / (float)image.Height);
            int largeur = Math.Max(1, (int)(image.Width * rapport));
            int hauteur = Math.Max(1, (int)(image.Height * rapport));
            using (Graphics g = Graphics.FromImage(vignette))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, (TailleVignette.Width - largeur) / 2, (TailleVignette.Height - hauteur) / 2, largeur, hauteur);
            }
            return vignette;
        }
    }

    /// <summary>An item of the list: a text, an image and the object it stands for.</summary>
    public class ImageListViewItem
    {
        private ListViewItem _element;

        public ImageListViewItem(object virtualItemKey, string text, Image image)
        {
            VirtualItemKey = virtualItemKey;
            Text = text;
            Image = image;
        }

        public object VirtualItemKey { get; private set; }

        public string Text { get; private set; }

        public Image Image { get; private set; }

        /// <summary>The item's position in the list, -1 before it is added.</summary>
        public int Index
        {
            get { return _element == null ? -1 : _element.Index; }
        }

        public bool Selected
        {
            get { return _element != null && _element.Selected; }
            set { if (_element != null) _element.Selected = value; }
        }

        internal void Lier(ListViewItem element)
        {
            _element = element;
        }
    }

    /// <summary>The items of an ImageListView.</summary>
    public class ImageListViewItemCollection : IEnumerable<ImageListViewItem>
    {
        private readonly ImageListView _proprietaire;

        internal ImageListViewItemCollection(ImageListView proprietaire)
        {
            _proprietaire = proprietaire;
        }

        public int Count
        {
            get { return _proprietaire.Lister().Count(); }
        }

        public ImageListViewItem this[int index]
        {
            get { return _proprietaire.Lister().ElementAt(index); }
        }

        public void Add(ImageListViewItem item)
        {
            item.Lier(_proprietaire.Ajouter(item));
        }

        public IEnumerator<ImageListViewItem> GetEnumerator()
        {
            return _proprietaire.Lister().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
