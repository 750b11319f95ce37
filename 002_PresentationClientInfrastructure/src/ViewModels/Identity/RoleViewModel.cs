/*
 * Defines role form models. RolesViewModel bundles a role list, one editable role and a search
 * string, each initialized so that none starts null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Presentation.Client.Infrastructure.ViewModels.Identity
{
    public class RolesViewModel
    {
        public List<RoleViewModel> RoleList = new();
        public RoleViewModel role = new RoleViewModel();
        public string searchString = "";
    }

    public class RoleViewModel
    {
        public string Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
