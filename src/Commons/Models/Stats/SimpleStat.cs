/*
 * Holds a stat as a committed value plus a pending Delta. Add and Substract change only Delta,
 * Value reports the sum of the two, and Apply folds Delta into the committed value. Each nonzero
 * change is first checked by CanAdd or CanSubstract and throws ArgumentException when refused.
 * Otherwise it raises StatChanged with the unit and the old and new Value. HasChanges reports
 * whether a Delta is still uncommitted.
 */
using System;

using Commons.Events;
using Commons.Models.Definitions;

namespace Commons.Models.Stats
{
    /// <summary>
    /// A stat is a value that may be applied to a character or a user. The value
    /// of a stat may be incremented and decremented following the stat's definition.
    /// </summary>
    public class SimpleStat : ILifecycle, IStat
    {
        public delegate void StatChangeHandler( object stat, StatChangeEventArgs e );

        /// <summary>
        /// Committed part only; pending changes live in Delta until Apply.
        /// </summary>
        private int _value;

        public event StatChangeHandler StatChanged;

        public SimpleStat( SimpleStatDefinition definition ) : this( definition, definition.Initial )
        {
        }
        public SimpleStat( IStatDefinition definition, int value )
        {
            Definition = definition;
            Value = value;
            Delta = 0;
        }

        public virtual int Value
        {
            // Subclasses and callers that read Value always see pending changes included.
            get{ return _value + Delta; }
            protected set{ _value = value; }
        }

        public virtual int Initial
        {
            // Initial excludes Delta, so it shows the value as of the last Apply.
            get{ return _value; }
        }

        public virtual int Delta
        {
            get;
            protected set;
        }

        public IStatDefinition Definition
        {
            get;
            protected set;
        }

        public virtual void Add(int value)
        {
            // A zero amount is a no-op: no check, no exception and no event.
            if( value != 0 )
            {
                if( CanAdd( value ) )
                {
                    // Captured before Delta changes so that handlers receive both the old and the
                    // new total.
                    int oldValue = Value;
                    Delta += value;
                    if( StatChanged != null )
                    {
                        StatChanged( this, new StatChangeEventArgs( Definition.Unit, oldValue, Value ) );
                    }
                }
                else
                {
                    throw new ArgumentException( "Cannot add " + value + " to " + Definition.Unit + " with current value " + Value );
                }
            }
        }

        public virtual void Substract(int value)
        {
            if( value != 0 )
            {
                if( CanSubstract( value ) )
                {
                    int oldValue = Value;
                    Delta -= value;
                    if( StatChanged != null )
                    {
                        StatChanged( this, new StatChangeEventArgs( Definition.Unit, oldValue, Value ) );
                    }
                }
                else
                {
                    throw new ArgumentException( "Cannot substract " + value + " to " + Definition.Unit + " with current value " + Value );
                }
            }
        }

        public virtual bool CanAdd(int value)
        {
            // A negative amount counts as subtracting its magnitude. For example, CanAdd(-3) asks
            // CanSubstract(3), which is true only if Value is at least 3.
            return value >= 0 || CanSubstract( -value );
        }

        public virtual bool CanSubstract(int value)
        {
            // A positive subtraction may not take Value below zero. A negative one is treated as
            // an addition, and CanAdd(-value) returns true immediately because -value is then
            // positive.
            return value >= 0 ? Value >= value : CanAdd( -value );
        }

        public virtual void Apply()
        {
            // After this, Initial equals Value and HasChanges is false.
            _value += Delta;
            Delta = 0;
        }

        public virtual bool HasChanges()
        {
            return Delta != 0;
        }
    }
}
