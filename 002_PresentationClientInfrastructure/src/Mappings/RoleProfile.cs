/*
 * Registers two-way maps between the identity permission response and request, and between the
 * role response and request.
 */
using Shared.Requests.Identity;
using Shared.Responses.Identity;

namespace Presentation.Client.Infrastructure.Mappings
{
    public class RoleProfile : Profile
    {
        public RoleProfile()
        {
            CreateMap<PermissionResponse, PermissionRequest>().ReverseMap();
            CreateMap<RoleResponse, RoleRequest>().ReverseMap();
        }
    }
}
