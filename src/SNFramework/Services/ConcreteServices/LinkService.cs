/*
 * Stores link entries through the inherited EntryService helpers under the kind "Link". The
 * description goes in as the content and the external address as the URL; Link maps a row back
 * into a LinkInputModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class LinkService : EntryService, ILinkService
    {
        public void CreateLink(LinkInputModel inputModel, int accountID)
        {
            // The description is passed as content and the external URL as the URL argument.
            Insert(accountID, "Link", inputModel, inputModel.DescriptionLink, inputModel.ExtUrlLink);
        }

        public void EditLink(LinkInputModel inputModel)
        {
            Update(inputModel.IDLink, inputModel, inputModel.DescriptionLink, inputModel.ExtUrlLink);
        }

        public LinkInputModel getDefaultLinkByUserID(int accountID)
        {
            // The account's newest link, or null when Newest finds none.
            return Link(Newest(accountID, "Link"));
        }

        public LinkInputModel GetLink(int idLink)
        {
            return Link(One(idLink));
        }

        public List<AlbumFileInputModel> GetMyLinkList(int accountID)
        {
            return ListOf(accountID, "Link");
        }

        private static LinkInputModel Link(DataRow row)
        {
            var link = Read(row, new LinkInputModel());
            // A null from Read is passed on unchanged.
            if (link != null)
            {
                link.IDLink = Convert.ToInt32(row["EntryID"]);
                // The as casts turn a database NULL into null.
                link.DescriptionLink = row["Content"] as string;
                link.ExtUrlLink = row["Url"] as string;
            }
            return link;
        }
    }
}
