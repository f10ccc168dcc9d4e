/*
 * Attribute that tags a SignatureType member with its BaseSignatureType; GetSignatureBaseType
 * reads it through reflection.
 */
using System;

namespace DorsaRio.Enums
{
    public class BaseSignatureTypeAttribute : Attribute
    {
        private BaseSignatureType _positionType;

        public BaseSignatureTypeAttribute(BaseSignatureType positionType)
        {
            _positionType = positionType;
        }

        /// <summary>
        /// Set only through the constructor.
        /// </summary>
        public BaseSignatureType BaseSignatureType
        {
            get => _positionType;
            private set => _positionType = value;
        }
    }
}
