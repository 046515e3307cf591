/*
 * Declares the handler delegates, the two event interfaces and the action enum for change
 * notifications. INotifyCollectionChanged raises its event through
 * NotifyCollectionChangedEventHandler, and INotifyPropertyChanging through
 * PropertyChangingEventHandler.
 */
namespace Newtonsoft.Json.ObservableSupport
{
    using Newtonsoft.Json.ObservableSupport.Collections;

    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);

    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    public interface INotifyPropertyChanging
    {
        event PropertyChangingEventHandler PropertyChanging;
    }

    public enum NotifyCollectionChangedAction
    {
        /// <summary>
        /// Add is 0, so it is the default action; Reset is 4.
        /// </summary>
        Add,
        Remove,
        Replace,
        Move,
        Reset
    }

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
