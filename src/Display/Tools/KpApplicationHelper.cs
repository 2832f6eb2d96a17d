using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools
{
    /// <summary>
    /// KpAppication helper. Useful static function to manipulate kpApplication.
    /// </summary>
    public static class KpApplicationHelper
    {
        /// <summary>
        /// Index of first system page (MC_Login page for example)
        /// </summary>
        public const int FirstSystemPageIndex = 100;

        /// <summary>
        /// Index of first user page
        /// </summary>
        public const int FirstUserPageIndex = 0;

        /// <summary>
        /// Update the index of all pages with the correct system and user page index
        /// </summary>
        /// <param name="pages">List of pages</param>
        public static void UpdatePageIndex(ICollection<KP_Page> pages)
        {
            if (pages == null)
            {
                throw new ArgumentNullException("pages");
            }

            // System pages are numbered from 100 and user pages from 0, each in collection order.
            // For example, the pages [A, D#x, B, D#y] get ids 0, 100, 1 and 101.
            int systemPageIndex = KpApplicationHelper.FirstSystemPageIndex;
            int userPageIndex = KpApplicationHelper.FirstUserPageIndex;
            foreach (KP_Page page in pages)
            {
                page.Id = KpApplicationHelper.IsSystemPage(page) ? systemPageIndex++ : userPageIndex++;
            }
        }

        /// <summary>
        /// Determines whether [is system page] [the specified page].
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns>true if system page</returns>
        public static bool IsSystemPage(KP_Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // The "D#" prefix marks a system page and is matched case-insensitively. A null Name
            // throws NullReferenceException.
            return page.Name.StartsWith("D#", StringComparison.OrdinalIgnoreCase);
        }
    }
}
