namespace Pro.Common.FileSystem
{
    public static class FileExtensionGroupHelper
    {
        /// <summary>
        /// Generates a filter string for a single file extension group.
        /// </summary>
        /// <param name="extensions">The file extension group.</param>
        /// <returns>The filter string.</returns>
        public static string GenerateFilter(FileExtensionGroup extensions) =>
            GenerateFilter(extensions.DisplayName, [extensions]);

        /// <summary>
        /// Generates a filter string spanning multiple file extension groups.
        /// The returned string includes an All Supported Files option when any groups are given.
        /// </summary>
        /// <param name="allowAllTypes">
        /// Whether or not to add an entry for All Files.
        /// </param>
        /// <param name="extensionGroups">The FileExtensionGroups array.</param>
        /// <returns>The filter string.</returns>
        public static string GenerateFilterGroup(bool allowAllTypes, params FileExtensionGroup[] extensionGroups)
        {
            IEnumerable<FileExtensionGroup> groups = extensionGroups;
            // Checked on the caller's groups before All Files is appended, so All Files alone
            // never adds an All Supported entry.
            bool addAllSupportedCategory = extensionGroups.Any();
            if (allowAllTypes)
                groups = groups.Concat([new("All Files", [".*"])]);
            // Built from extensionGroups rather than groups, so the ".*" pattern stays out of All
            // Supported.
            var supportedItemsCategory = GenerateFilter("All Supported Files", extensionGroups);
            if (!addAllSupportedCategory)
                supportedItemsCategory = string.Empty;
            var closing = groups
                .Select(GenerateFilter)
                .Prepend(supportedItemsCategory);
            // Drops the emptied All Supported entry when no groups are given, so no stray
            // separator is left.
            closing = closing.Where(s => !string.IsNullOrEmpty(s));
            // Each entry is already a label|pattern pair, so joining with "|" keeps labels and
            // patterns alternating as file dialogs expect.
            return string.Join("|", closing);
        }

        /// <summary>
        /// Generates a filter string spanning multiple file extension groups.
        /// </summary>
        /// <param name="displayName">The display name of the extension group.</param>
        /// <param name="extensionGroups">The FileExtensionGroups array.</param>
        /// <returns>The filter string.</returns>
        public static string GenerateFilter(string displayName, params FileExtensionGroup[] extensionGroups)
        {
            List<string> dialogFilters = [];
            foreach (string extension in extensionGroups.SelectMany(e => e.SupportedExtensions))
            {
                dialogFilters.Add($"*{extension}");
            }
            string filterExtensions = string.Join(";", dialogFilters);
            // For example, "Images" with .png and .jpg gives "Images (*.png;*.jpg)|*.png;*.jpg".
            return displayName + (!string.IsNullOrEmpty(filterExtensions) ? " (" + filterExtensions + ")|" + filterExtensions : string.Empty);
        }

        /// <summary>
        /// Generates a filter string spanning multiple file extension groups.
        /// The returned string includes an All Files option, and an All Supported Files option when any groups are given.
        /// </summary>
        /// <param name="extensionGroups">The FileExtensionGroups array.</param>
        /// <returns>The filter string.</returns>
        public static string GenerateFilterGroup(params FileExtensionGroup[] extensionGroups) =>
            GenerateFilterGroup(true, extensionGroups);
    }
}
