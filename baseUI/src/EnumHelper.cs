/*
 * Turns an enum type into display data by reflection. GetList pairs each member's value text with
 * the text of its Description attribute, and falls back to the member name. GetImages maps each
 * member name to a bitmap from embedded resources, named by an ImagePath attribute on the enum
 * type. Neither method caches, so each call repeats the reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace baseUI {
    /// <summary>列挙型説明
    /// Descriptionアトリビュートに対応する列挙型の説明等を取得できます。
    /// </summary>
    public sealed class EnumHelper {
        /// <summary>
        /// Private so the class cannot be instantiated; it only groups static helpers.
        /// </summary>
        private EnumHelper() { }

        /// <summary>説明取得
        /// </summary>
        /// <param name="enumType">列挙型</param>
        /// <returns>Key:列挙値、Value:説明文字列</returns>
        public static KeyValuePair<string, string>[] GetList(Type enumType)
        {
            string[] enumNames = Enum.GetNames(enumType);
            Array enumValues = Enum.GetValues(enumType);

            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < enumNames.GetLength(0); ++i) {
                System.Reflection.MemberInfo[] members = enumType.GetMember(enumNames[i]);
                // Falls back to the member name, so enum Color { [Description("赤")] Red, Blue }
                // yields ("Red","赤") and ("Blue","Blue").
                string description = enumNames[i];
                if (members != null && members.Length > 0) {
                    DescriptionAttribute[] attributes =
                        (DescriptionAttribute[])members[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attributes != null && attributes.Length > 0) {
                        description = attributes[0].Description;
                    }
                }
                result.Add(new KeyValuePair<string, string>(
                    enumValues.GetValue(i).ToString(), description));
            }

            return result.ToArray();
        }

        /// <summary>イメージ取得
        /// </summary>
        /// <param name="enumType">列挙型</param>
        /// <returns>Key:列挙値、Value:イメージ</returns>
        public static Dictionary<string, Image> GetImages(Type enumType)
        {
            string[] enumNames = Enum.GetNames(enumType);
            Dictionary<string, Image> result = new Dictionary<string, Image>();
            foreach (string name in enumNames) {
                // Every name gets a null entry first, so callers can index any member even when
                // the type has no ImagePath attribute.
                result.Add(name, null);
            }

            string imgPath = null;
            core.ImagePathAttribute[] attrs =
                (core.ImagePathAttribute[])enumType.GetCustomAttributes(typeof(core.ImagePathAttribute), false);
            if (attrs != null && attrs.Length > 0) {
                imgPath = attrs[0].ImagePath;
            }
            if (string.IsNullOrEmpty(imgPath)) {
                return result;
            }

            System.Reflection.Assembly imgAsm = System.Reflection.Assembly.GetAssembly(enumType);

            foreach (string key in enumNames) {
                // The resource name is the path, then the member name, then .png: ImagePath "img"
                // and member Open give "img.Open.png". It is looked up in the enum's own assembly.
                result[key] = Resources.GetBitmap(string.Format("{0}.{1}.png", imgPath, key), imgAsm);
            }

            return result;
        }
    }
}
