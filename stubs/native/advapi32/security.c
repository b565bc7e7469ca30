/* Stand-in for the advapi32 security-descriptor calls of 025 NamedPipeMethod: fills the descriptor as Windows lays it out. */
#include <stdint.h>
#include <string.h>

#define SE_DACL_PRESENT 0x0004
#define SE_DACL_DEFAULTED 0x0008

typedef struct {
	uint8_t revision, sbz1;
	uint16_t control;
	void *owner, *group, *sacl, *dacl;
} security_descriptor;

int InitializeSecurityDescriptor(security_descriptor *sd, uint32_t revision)
{
	if (!sd || revision != 1) return 0;
	memset(sd, 0, sizeof *sd);
	sd->revision = (uint8_t)revision;
	return 1;
}

int SetSecurityDescriptorDacl(security_descriptor *sd, int32_t daclPresent, void *dacl, int32_t daclDefaulted)
{
	if (!sd || sd->revision != 1) return 0;
	sd->control &= (uint16_t)~(SE_DACL_PRESENT | SE_DACL_DEFAULTED);
	if (daclPresent) sd->control |= SE_DACL_PRESENT | (daclDefaulted ? SE_DACL_DEFAULTED : 0);
	sd->dacl = daclPresent ? dacl : NULL;
	return 1;
}
