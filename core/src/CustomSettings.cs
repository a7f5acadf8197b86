/*
 * Process-wide registry that maps a type to its CGateCustomSettings; Aktivuj, Reset and Save pass
 * the call on to every registered entry. Instance can be replaced, which swaps the whole registry.
 */
using System;
using System.Collections.Generic;

namespace core
{
    public class CustomSettings
    {
        private static CustomSettings _instance = new CustomSettings();
        public static CustomSettings Instance
        {
            get { return CustomSettings._instance; }
            set { CustomSettings._instance = value; }
        }
        /// <summary>
        /// A type that was never added throws KeyNotFoundException, so callers check Contains
        /// first.
        /// </summary>
        public CGateCustomSettings this[Type type]
        {
            get
            {
                return _settings[type];
            }
        }

        public bool Contains(Type type)
        {
            return _settings.ContainsKey(type);
        }

        /// <summary>
        /// Adding the same type twice throws ArgumentException from the dictionary.
        /// </summary>
        public void Add(Type type, CGateCustomSettings gateCustomSettings)
        {            
            _settings.Add(type, gateCustomSettings);
        }
        
        public void Aktivuj(bool aktivni)
        {
            foreach (CGateCustomSettings gateCustomSettings in _settings.Values)
                gateCustomSettings.Aktivuj(aktivni);
        }
        
        public void Reset()
        {
            foreach (CGateCustomSettings gateCustomSettings in _settings.Values)
                gateCustomSettings.Reset();
        }
        
        public void Save()
        {
            foreach (CGateCustomSettings gateCustomSettings in _settings.Values)
                gateCustomSettings.Save();
        }

        private IDictionary<Type, CGateCustomSettings> _settings =
            new Dictionary<Type, CGateCustomSettings>();
    }
}
