/*
 * Process-wide registry, reachable and replaceable through Instance, that maps a type to its
 * CGateCustomSettings. Aktivuj, Reset and Save pass the call on to every registered entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace core
{
    public class CustomSettings
    {
        /// <summary>
        /// Created when the type loads, so Instance is non-null unless something assigns null to
        /// it.
        /// </summary>
        private static CustomSettings _instance = new CustomSettings();
        public static CustomSettings Instance
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        private IDictionary<Type, CGateCustomSettings> _settings = new Dictionary<Type, CGateCustomSettings>();

        /// <summary>
        /// Throws KeyNotFoundException for an unregistered type, so check with Contains first.
        /// </summary>
        public CGateCustomSettings this[Type type]
        {
            get { return _settings[type]; }
        }

        public bool Contains(Type type)
        {
            return _settings.ContainsKey(type);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the type is already registered, so each
        /// type holds one entry.
        /// </summary>
        public void Add(Type type, CGateCustomSettings gateCustomSettings)
        {
            _settings.Add(type, gateCustomSettings);
        }

        public void Aktivuj(bool aktivni)
        {
            foreach (CGateCustomSettings settings in _settings.Values)
            {
                settings.Aktivuj(aktivni);
            }
        }

        public void Reset()
        {
            foreach (CGateCustomSettings settings in _settings.Values)
            {
                settings.Reset();
            }
        }

        public void Save()
        {
            foreach (CGateCustomSettings settings in _settings.Values)
            {
                settings.Save();
            }
        }
    }
}
