namespace CymeLor.Globals.Enums
{
    public enum UpdateState
    {
        /// <summary>
        /// Uygulama en son sürümüde dolayısı ile güncellemeye gerek yoktur.
        /// </summary>
        UpToDate,
        /// <summary>
        /// Uygulama çalışıyor ancak yeni sürümü mevcut potansiyel iyileştirmler sunuyor.
        /// </summary>
        Preferred,
        /// <summary>
        /// zorunlu bir güncelleme var ve en kısa süre de uygulanması gerekiyor.
        /// </summary>
        Necessary,
        /// <summary>
        /// Javascript sürümü artık uyumsuz uygulama çağırdığı Javascript dosyası üzerinde çalışamyacak. Zorunlu olarak güncelleme yapılmalı
        /// </summary>
        JsNoUpToDate,
        // PelriVio (007) acts on these names, sent over its named pipe: Update is the update the user may take (Preferred),
        // AutoUpdate the mandatory one (Necessary).
        Update = Preferred,
        AutoUpdate = Necessary,
        // CymeLorApp (009) compares the requested version with its own and sends these names over the same pipe:
        ReqVersionNoUpdate = JsNoUpToDate + 1,
        ReqVersionLower,
        ReqVersionHasUpdateOld,
        ReqVersionHasUpdateNotSetOldVersion,
        CheckNow

    }
}
