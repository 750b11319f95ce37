/*
 * Registers three two-way identity maps: UserResponse with AddEditUserRequest, ProfileResponse
 * with ProfileRequest, and UserProfileResponse with UserProfileRequest.
 */
using Shared.Requests.Identity;
using Shared.Responses.Identity;

namespace Presentation.Client.Infrastructure.Mappings
{
    public class UserProfile : Profile
    {
        public UserProfile()
        {
            CreateMap<UserResponse, AddEditUserRequest>().ReverseMap();
            CreateMap<ProfileResponse, ProfileRequest>().ReverseMap();
            CreateMap<UserProfileResponse, UserProfileRequest>().ReverseMap();
        }
    }
}
