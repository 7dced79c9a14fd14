/*
 * Hands each company database name to a fresh TransNotificationUpdate and calls its Create, in
 * list order. The single-name overload goes through CreatePost, so both entry points run the same
 * path.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.TransNotificationValidation
{
    public static class TransService
    {
        public static void CreateIfNotExists(List<string> pCompanies)
        {
            // A null list throws before any company is handled; an empty list does nothing.
            foreach (var companyDb in pCompanies)
            {
                CreateIfNotExists(companyDb);
            }
        }

        public static void CreateIfNotExists(string companyDb)
        {
            CreatePost(companyDb);
        }

        private static void CreatePost(string companyDb)
        {
            TransNotificationUpdate transNotificationUpdate = new TransNotificationUpdate();
            transNotificationUpdate.Create(companyDb);
        }
    }
}
