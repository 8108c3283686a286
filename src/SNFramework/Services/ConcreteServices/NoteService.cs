/*
 * Stores note entries through the inherited EntryService helpers under the kind "Note", with the
 * note text as content and no URL. Note maps a row back into an ExtNoteModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class NoteService : EntryService, INoteService
    {
        public void CreateNote(NoteInputModel inputModel, int accountID)
        {
            // Notes carry no URL, so null is passed.
            Insert(accountID, "Note", inputModel, inputModel.Content, null);
        }

        public void EditNote(NoteInputModel inputModel)
        {
            Update(inputModel.IDNote, inputModel, inputModel.Content, null);
        }

        public ExtNoteModel getDefaultNoteByUserID(int accountID)
        {
            // The account's newest note, or null when it has none.
            return Note(Newest(accountID, "Note"));
        }

        public ExtNoteModel GetNote(int idNote)
        {
            return Note(One(idNote));
        }

        public List<AlbumFileInputModel> GetMyNoteList(int accountID)
        {
            return ListOf(accountID, "Note");
        }

        private static ExtNoteModel Note(DataRow row)
        {
            var note = Read(row, new ExtNoteModel());
            // A null from Read is passed on unchanged.
            if (note != null)
            {
                note.IDNote = Convert.ToInt32(row["EntryID"]);
                note.Content = row["Content"] as string;
            }
            return note;
        }
    }
}
