/*
 * Each getter checks HasField first, so a missing field never reaches GetField and the caller's
 * default comes back. Otherwise the value comes from the field's str, i or b member.
 * PlayerProgressManager.FillModels reads the whole save through these getters.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Game.Tools
{
    /// <summary>
    /// Reads JSONObject fields with a default for a missing one, and writes string lists.
    /// </summary>
    public static class MyJsonHelper
    {
        public static int GetIntField(JSONObject json, string fieldName, int defaultValue)
        {
            // The stored long is cast to int. The default is returned only when the field is
            // absent, not when the field holds another type.
            return json.HasField(fieldName) ? (int)json.GetField(fieldName).i : defaultValue;
        }

        public static string GetStringField(JSONObject json, string fieldName, string defaultValue)
        {
            return json.HasField(fieldName) ? json.GetField(fieldName).str : defaultValue;
        }

        public static bool GetBoolField(JSONObject json, string fieldName, bool defaultValue)
        {
            return json.HasField(fieldName) ? json.GetField(fieldName).b : defaultValue;
        }

        public static List<string> GetListStringField(JSONObject json, string fieldName)
        {
            // An absent field gives an empty list, never null.
            var result = new List<string>();
            if (json.HasField(fieldName))
            {
                foreach (JSONObject item in json.GetField(fieldName).list)
                {
                    result.Add(item.str);
                }
            }
            return result;
        }

        public static void AddListString(JSONObject json, List<string> list, string fieldName)
        {
            // Items are added in list order and the array is attached under fieldName. A null list
            // throws in the foreach.
            JSONObject array = JSONObject.arr;
            foreach (string item in list)
            {
                array.Add(item);
            }
            json.AddField(fieldName, array);
        }
    }
}
