/*
 * Holds the entries shown in a popup list. Each DataItem carries the text to insert, a display
 * form of it, two icon paths and a visibility string for the first icon. DataManager keeps the
 * items in an observable collection and skips any text it already holds. Only the icon and
 * visibility properties raise change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SyvoRix.VS10X.Common;

namespace SyvoRix.VS10X.InsertDebugNames
{
  public abstract class Notifier : System.ComponentModel.INotifyPropertyChanged
  {
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }
  }

  class DataItem : Notifier
  {
    public string Text { get; set; }
    public string DisplayText { get; set; }

    private string _imageSource = "img\\class.ico";
    public string ImageSource
    {
      get { return _imageSource; }
      set 
      { 
        _imageSource = value;
        OnPropertyChanged("ImageSource");
      }
    }

    private string _imageSource2 = "img\\method.ico";
    public string ImageSource2
    {
      get { return _imageSource2; }
      set 
      { 
        _imageSource2 = value;
        OnPropertyChanged("ImageSource2");
      }
    }

    private string _img1Visibility = "Hidden";
    public string Img1Visibility
    {
      get { return _img1Visibility; }
      set 
      { 
        _img1Visibility = value;
        OnPropertyChanged("Img1Visibility");
      }
    }

    /// <summary>
    /// An empty img2 keeps the default second icon; withQualif set to true makes the first icon
    /// visible, otherwise it stays Hidden.
    /// </summary>
    public DataItem(string text, bool withQualif, string img2)
    {
      Text = text;
      DisplayText = Support.BlockTrim(text);
      if (img2.Length > 0)
        ImageSource2 = img2;
      if (withQualif)
        Img1Visibility = "Visible";
    }

  }

  class DataManager
  {
    public ObservableCollection<DataItem> Items { get; set; }

    public DataManager()
    {
      Items = new ObservableCollection<DataItem>();
    }

    public void Clear()
    {
      Items.Clear();
    }

    /// <summary>
    /// When no item matches, First throws and the empty catch leaves ret null, so the item is
    /// added; an item with equal Text (ordinal, case-sensitive) returns early, so AddItem never
    /// adds a duplicate.
    /// </summary>
    public void AddItem(string text, bool withQualif, string img2)
    {
      if (Items.Count > 0)
      {
        DataItem ret = null;
        try
        {
          ret = Items.First(x => x.Text.Equals(text));
        }
        catch
        {
        }
        if (ret != null) // exists already
          return;
      }
      Items.Add(new DataItem(text, withQualif, img2));
    }
  }
}
