/*
 * Base for tree node view models. Each node accepts a visitor through Visit. The hidden Set
 * broadcasts a ModelChangedMessage on the default messenger only when the value actually changed,
 * while SetNoMessage updates and notifies without that broadcast.
 */
using System;
using System.Linq.Expressions;

using Tornevel.MassCalculator.Messages;
using Tornevel.MassCalculator.ViewModel.Visitors;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Tornevel.MassCalculator.ViewModel
{
    public abstract class DomainViewModel : ViewModelBase
    {
        public abstract void Visit(IViewModelVisitor visitor);

        protected new bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            bool changed = base.Set(propertyExpression, ref field, newValue);
            if (changed)
            {
                Messenger.Default.Send<ModelChangedMessage>(new ModelChangedMessage());
            }
            return changed;
        }

        protected bool SetNoMessage<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            return base.Set(propertyExpression, ref field, newValue);
        }
    }
}
