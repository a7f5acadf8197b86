/*
 * Attribute allowed only on enum types; it carries an image path string that is fixed when the
 * attribute is constructed.
 */
using System;

namespace core
{
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class ImagePathAttribute
        : Attribute
    {
        private string _imagePath;
        public string ImagePath
        {
            get { return _imagePath; }            
        }

        public ImagePathAttribute(string imagePath)
        {
            _imagePath = imagePath;
        }
    }
}
