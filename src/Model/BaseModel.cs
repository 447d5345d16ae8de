/*
 * Base for server response models, carrying an optional Error and two helpers that the model
 * FromData methods use.
 */
using System;
using System.Collections.Generic;
using EvneTec.Infra.SparkServices.Interfaces;
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    [System.Serializable]
    public class BaseModel : IBaseModel
    {
        /// <summary>
        /// One shared instance, so a value written to its Error is seen by every holder of Empty.
        /// </summary>
        public static BaseModel Empty = new BaseModel();

        /// <summary>
        /// Excluded from serialization.
        /// </summary>
        [NonSerialized]
        public ErrorHandling.Error Error;

        public static string ParseOid(GSData oid)
        {
            return oid.GetString("$oid");
        }

        /// <summary>
        /// Converts each element in order with parser; a null list yields null, not an empty array,
        /// and parser may leave null entries.
        /// </summary>
        public static T[] ParseList<T>(List<GSData> list, Converter<GSData, T> parser)
        {
            if(list == null)
                return null;

            var result = new T[list.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = parser(list[i]);
            }
            return result;
        }
    }
}
