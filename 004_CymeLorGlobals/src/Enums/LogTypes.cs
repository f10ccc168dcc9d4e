namespace CymeLor.Globals.Enums
{
    public enum LogTypes
    {
        /// <summary>
        /// Hataları gösterir
        /// </summary>
        Error,
        /// <summary>
        /// Uyarıları gösterir
        /// </summary>
        Warning,
        /// <summary>
        /// Genel bilgi amaçti bazı bilgileri gösterir eren kullanıcın bilmeisi IT personelinin ilgilenmesi gereken türden bilgiler tabi ise Info dır.
        /// </summary>
        Info,
        /// <summary>
        /// Debug amaçlı bazı bilgileri log a yazmak gerekiyorsa bunlar sadece yazılımcıyı ilgilendiriri ise Debug tabiki daha fazla ayrıntı ise Trace şeklinde yazılmalıdır.
        /// </summary>
        Debug,
        /// <summary>
        /// Mümkünse Debug kadar Trafik vermemek için deoug sonrası en ince ayrıntı gerektiğinde kullanılır.
        /// </summary>
        Trace,
        // CymeLorApp (009) calls them by these names too:
        ERROR = Error, LOG_ERROR = Error, INFO = Info, LOG_INFO = Info, Normal = Info, LOG_DEBUG = Debug, Warn = Warning
    }
}
