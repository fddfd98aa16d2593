namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// Names the compression formats as listed.
    /// </summary>
    public enum CompressionType
    {
        /// <summary>
		/// GZip 压缩
		/// </summary>
		GZip,
        /// <summary>
        /// BZip2 压缩
        /// </summary>
        BZip2,
        /// <summary>
        /// Zip 压缩
        /// </summary>
        Zip
    }
}
