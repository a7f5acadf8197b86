/*
 * Attribute for enum declarations that carries an image path set once through the constructor.
 */
using System;

namespace core
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class ImagePathAttribute:Attribute
    {
        private string _imagePath;
        public string ImagePath { get { return _imagePath; } }

        public ImagePathAttribute(string imagePath)
        {
            _imagePath = imagePath;
        }
    }
}
