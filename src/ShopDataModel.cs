/*
 * Serializable container mapping each key to a list of strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

    [Serializable]
    public class ShopDataModel
    {

        public Dictionary<string, List<string>> Items;
        }
