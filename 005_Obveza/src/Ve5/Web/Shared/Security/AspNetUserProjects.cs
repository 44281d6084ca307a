/*
 * Links one user, by string id, to one project GUID, with a navigation property back to that user.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Ve5.Web.Shared.Security
{
    public class AspNetUserProjects
    {
        public string UserId { get; set; }
        public Guid ProjectId { get; set; }
        public virtual AspNetUser User { get; set; }
    }
}
