/*
 * Small LINQ helpers that make a one-element sequence, put an item in front of a sequence, and
 * walk a tree depth-first into one flat sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace MelraVex.Devices
			{
    internal static class LinqExtensionMethods
    {
        public static IEnumerable<T> Return<T>(T element)
        {
            yield return element;
        }

        public static IEnumerable<T> StartWith<T>(this IEnumerable<T> list, T element)
        {
            return Return(element).Concat(list);
        }

        public static IEnumerable<TEntity> Flatten<TEntity>(this TEntity element, Func<TEntity, IEnumerable<TEntity>> childSelector)
        {
            // Yields the element before all of its descendants, recursing into each child in
            // order; a null child list ends that branch with just the element itself.
            return (childSelector(element) != null) ? childSelector(element).SelectMany(child => child.Flatten(childSelector)).StartWith(element) : new List<TEntity> { element };
        }
    }
			}
