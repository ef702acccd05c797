/*
 * Declares a generic read-only value source that raises an event with both the old and new values
 * when the value changes.
 */
namespace BackgroungWorkerHelper
{
    public interface IValueMonitor<ValueType>
    {
        event ValueChangedDelegate<ValueType> ValueChanged;
        ValueType Value { get; }
    }
    public delegate void ValueChangedDelegate<ValueType>(ValueType oldValue, ValueType newValue);
}
