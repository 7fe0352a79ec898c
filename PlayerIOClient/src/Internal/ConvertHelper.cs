/*
 * Conversion helpers that treat a null list or array as empty, so they return an empty list or
 * array instead of throwing, and otherwise apply the converter to each element in order.
 */
using System;
using System.Collections.Generic;
using IO = System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace PlayerIOClient.Internal{
	internal static class ConvertHelper
	{
		internal static List<O> ConvertAll<T, O>(List<T> list, Converter<T, O> converter)
		{
			if (list==null) return new List<O>();
			return list.ConvertAll<O>(converter);
		}
		
		internal static List<O> ConvertAll<T, O>(T[] array, Converter<T, O> converter)
		{
			if (array==null) return new List<O>();
			List<O> list = new List<O>(array.Length);
			for (int i=0; i!=array.Length; ++i)
			{
				list.Add(converter(array[i]));
			}
			return list;
		}
		
		internal static O[] ConvertToArray<T, O>(this List<T> list, Converter<T, O> converter)
		{
			if (list==null) return new O[0];
			O[] array = new O[list.Count];
			for (int i=0; i!=list.Count; ++i)
			{
		        array[i] = converter(list[i]);
			}
			return array;
		}

		
		internal static T Find<T>(T[] list, Predicate<T> predicate)
		{
			if (list!=null)
			{
				for (int i=0; i!=list.Length; ++i)
				{
				    if (predicate(list[i])) 
						return list[i];
				}
			}
	        // Returns default(T) when the array is null or no element matches, so a null result
	        // can't tell those cases apart from a matching null element.
	        return default(T);
		}
	}
}
