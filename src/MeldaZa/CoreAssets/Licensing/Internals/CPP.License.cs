using System;
using System.Runtime.InteropServices;
using System.Threading;

using MeldaZa.CoreAssets.Licensing.Internals;
using MeldaZa.CoreAssets.Licensing.UI.Views;

namespace MeldaZa.CoreAssets.Licensing.Internals
{
	#region enum LicensingCode

	/// <summary>
	/// Backed by uint because the LS_ values exceed int.MaxValue. 0xC8001013 is 3,355,447,315,
	/// above 2,147,483,647, so changing the base type to int would stop every LS_ member compiling.
	/// Two families share this enum: LS_ codes with 0xC8001 in the high digits, and VLS_ codes
	/// counting up from 1. Their ranges never overlap.
	/// </summary>
	internal enum LicensingCode : uint
	{
		/// <summary>
		/// Zero is the only success value and is also default(LicensingCode), so an uninitialised
		/// field or a zeroed result reads as success. Every other member is some other status to
		/// report.
		/// </summary>
		LS_SUCCESS = 0,
		/// <summary>
		/// LS_ codes run without gaps from 0xC8001001 to 0xC8001013, nineteen values in all. Stored
		/// as a signed int, the same bits read -939,519,999. Cast such a value unchecked through
		/// uint before comparing, or it will match no member.
		/// </summary>
		LS_BADHANDLE = 0xC8001001,				// License querying failed - programming error.
		LS_INSUFFICIENTUNITS = 0xC8001002,		// Not enough license units to complete request.
		LS_LICENSESYSNOTAVAILABLE = 0xC8001003,	// No licensing system available.
		LS_LICENSETERMINATED = 0xC8001004,		// Licensing system shut down unexpectedly.
		LS_NOAUTHORIZATIONAVAILABLE = 0xC8001005,// No license authorizations available.
		LS_NOLICENSESAVAILABLE = 0xC8001006,		// No licenses available.
		LS_NORESOURCES = 0xC8001007,				// Out of system resources.
		LS_NO_NETWORK = 0xC8001008,				// No additional license authorizations available.
		LS_NO_MSG_TEXT = 0xC8001009,				// FLEXlm error message is not available.
		LS_UNKNOWN_STATUS = 0xC800100A,          // Unknown license status.
		LS_BAD_INDEX = 0xC800100B,               // Non-existent license for specified index.
		LS_NO_MORE_UNITS = 0xC800100C,			// No more license units available from lincense system.
		LS_LICENSE_EXPIRED = 0xC800100D,			// A license has expired.
		LS_BUFFER_TOO_SMALL = 0xC800100E,        // Token return buffer was too small.
		LS_NO_SUCCESS = 0xC800100F,              // Attempting to return a token with no successful checkouts.
		LS_GRACE_EXPIRED = 0xC8001010,           // Grace period has expired.
		LS_GRACE_INVALID_STATE = 0xC8001011,     // Invalid license state for grace hours.
		LS_GRACE_HOURS_EXHAUSTED = 0xC8001012,   // Grace hours out of range.
		LS_INSUFFICIENTUNITS_ON_FOLLOWER = 0xC8001013, // Insufficient units on follower.
		/// <summary>
		/// VLS_ codes are small positive numbers starting at 1. The numbering has gaps, and casting
		/// a missing number yields an unnamed value: Enum.IsDefined returns false and ToString
		/// returns only the digits.
		/// </summary>
		VLS_NO_LICENSE_GIVEN = 1,				// 1 No license key supplied.
		VLS_APP_UNNAMED = 2,                    // 2 Application name is not supplied.  To initialize the application, call vlsInitApp first to supply the application id unique to each product provided.
		VLS_HOST_UNKNOWN = 3,					// 3 License server does not support this feature.
		VLS_NO_SERVER_FILE = 4,					// 4 TCP/IP port number (or service name) not supplied.
		VLS_NO_SERVER_RUNNING = 5,				// 5 Cannot connect to license server (system error).
		VLS_APP_NODE_LOCKED = 6,                // 6 All license keys are in use
		VLS_NO_KEY_TO_RETURN = 7,				// 7 No checked out key(s) found for the feature.
		VLS_RETURN_FAILED = 8,                  // 8 Error returning the license key to the license manager.
		VLS_NO_MORE_CLIENTS = 9,				// 9 Number of hosts asking for service has exceeded license limit.
		VLS_NO_MORE_FEATURES = 10,				// 10 No client licensing system available.
		VLS_CALLING_ERROR = 11,                  // 11 Calling error to the license manager.
		VLS_INTERNAL_ERROR = 12,					// 12 Internal software error.
		VLS_SEVERE_INTERNAL_ERROR = 13,	        // 13 Cannot continue because of insane conditions
		VLS_NO_SERVER_RESPONSE = 14,				// 14 License server timeout.
		VLS_USER_EXCLUDED = 15,					// 15 This user is in the feature exclude list.
		VLS_UNKNOWN_SHARED_ID = 16,              // 16 The shared id could not be obtained from registry.
		VLS_NO_RESPONSE_TO_BROADCAST = 17,		// 17 No response to license server broadcast.
		VLS_NO_SUCH_FEATURE = 18,				// 18 No such product.
		VLS_ADD_LIC_FAILED = 19,	                // 19 Error installing the license.
		VLS_DELETE_LIC_FAILED = 20,				// 20 Error removing the license.
		VLS_LOCAL_UPDATE = 21,					// 21 Connect to local license server failed.
		VLS_REMOTE_UPDATE = 22,					// 22 Connect to remote license server failed.
		VLS_VENDORIDMISMATCH = 23,				// 23 Vendor library id mismatch / user license file is adentical to the new vendorid library
		VLS_MULTIPLE_VENDORID_FOUND = 24,		// 24 More than one vendor library is found in application installation directory / only one vendor library must exist in application installation directory
		VLS_BAD_SERVER_MESSAGE = 25,				// 25 Bad response from the license server
		VLS_CLK_TAMP_FOUND = 26,					// 26 License server locking mechanism  has detected that the system time has been set backwards or forwards.
		VLS_NOT_AUTHORIZED = 27,					// 27 The product is not supported by this license.
		VLS_INVALID_DOMAIN = 28,					// 28 Invalid domain / license not locked to a domain
		/// <summary>
		/// No members for 29 to 33, so those numbers stay unnamed.
		/// </summary>
		VLS_LOG_FILE_NAME_NOT_FOUND = 34,        // 34 Access to the default log file name was denied.
		VLS_LOG_FILE_NAME_NOT_CHANGED = 35,      // 35 The log file name is not changed because the override operating setting is denied.
		VLS_FINGERPRINT_MISMATCH = 36,           // 36 The license file in user license store does not match with the license in transaction code.
		VLS_TRIAL_LIC_EXHAUSTED = 37,            // 37 The 7 day evaluation period for the trial license has expired. This product is licensed for operation only on a 32 bit application.
		VLS_NO_UPDATES_SO_FAR = 38,              // 38 No license server records have been updated by this transaction.
		VLS_ALL_UNITS_RELEASED = 39,             // 39 All license units have been released
		VLS_QUEUED_HANDLE = 40,                  // 40 In queued state. / The transaction handle is in the queued processing state.
		VLS_ACTIVE_HANDLE = 41,                  // 41 In active state.
		VLS_AMBIGUOUS_HANDLE = 42,               // 42 Ambiguous state. / The transaction handle is in the indeterminate state. The system cannot determine if the transaction was committed or not.
		VLS_NOMORE_QUEUE_RESOURCES = 43,	        // 43 Lack of resources to queue a data buffer for this message.
		VLS_NO_SUCH_CLIENT = 44,                 // 44 Cannot find client.
		VLS_CLIENT_NOT_AUTHORIZED = 45,          // 45 Cannot remove client.
		/// <summary>
		/// 46 has no member.
		/// </summary>
		VLS_LEADER_NOT_PRESENT = 47,				// 47 Cannot find primary license server.
		VLS_SERVER_ALREADY_PRESENT = 48,			// 48 License server is already installed on this node.
		VLS_SERVER_NOT_PRESENT = 49,				// 49 Cannot find license server.
		VLS_FILE_OPEN_ERROR = 50,				// 50 Fail to open license file.
		VLS_BAD_HOSTNAME = 51,                   // 51 Host name in file does not match this host name.
		VLS_DIFF_LIB_VER = 52,					// 52 Different version of library used by server and client.
		VLS_NON_REDUNDANT_SRVR = 53,		        // 53 Failover license server is not present.
		VLS_MSG_TO_LEADER = 54,					// 54 The message received by the license server is not for primary node.
		VLS_CONTACT_FAILOVER_SERVER = 55,	        // 55 Cannot contact failover license server.
		VLS_UNRESOLVED_IP_ADDRESS = 56,           // 56 Cannot resolve the host name.
		VLS_UNRESOLVED_HOSTNAME = 57,				// 57 Cannot resolve the IP address.
		VLS_INVALID_IP_ADDRESS = 58,				// 58 Cannot resolve the requested type because host name and IP information missing.
		VLS_SERVER_FILE_SYNC = 59,                // 59 Primary and failover license servers are out of sync.
		VLS_POOL_FULL = 60,						// 60 Module pool is full.
		VLS_ONLY_SERVER = 61,						// 61 Not supported while using a non-redundant license.
		VLS_FEATURE_INACTIVE = 62,				// 62 Inactive license.
		VLS_MAJORITY_RULE_FAILURE = 63,           // 63 License server the majority rule is violated.
		VLS_CONF_FILE_ERROR = 64,					// 64 Error parsing configuration information.
		VLS_NON_REDUNDANT_FEATURE = 65,			// 65 This feature is not supported by a non-redundant license file.
		VLS_NO_TRIAL_INFO = 66,					// 66 The license server contains no trial license information.
		VLS_TRIAL_INFO_FAILED = 67,               // 67 License server was unable to service this request.
		/// <summary>
		/// 68 has no member.
		/// </summary>
		VLS_NOT_LINKED_TO_INTEGRATED_LIBRARY = 69,// 69 Product not linked to license administration library.
		VLS_CLIENT_COMMUTER_CODE_DOES_NOT_EXIST = 70, // 70 The client is not using a commuter license.
		/// <summary>
		/// 71 has no member.
		/// </summary>
		VLS_NO_MORE_COMMUTER_CODE = 72,           // 72 License server is unable to issue any more keys.
		VLS_GET_COMMUTER_INFO_FAILED = 73,		// 73 Error querying the client commuter code.
		VLS_UNABLE_TO_UNINSTALL_CLIENT_COMMUTER_CODE = 74, // 74 Error uninstalling the client commuter code.
		VLS_ISSUE_COMMUTER_CODE_FAILED = 75,		// 75 Commuter code issuance failed.
		VLS_UNABLE_TO_ISSUE_COMMUTER_CODE = 76,	// 76 Error issuing the commuter code.
		VLS_NON_COMMUTER_LICENSE = 76,            // 76 Cannot issue commuter code from a non-commuter license.
		VLS_NOT_ENOUGH_COMMUTER_KEYS_AVAILABLE = 77,		// 77 The checkout request exceeds the limit of keys available.
		VLS_INVALID_INFO_FROM_CLIENT = 78,        // 78 Cannot update the license transaction file.
		VLS_CLIENT_ALREADY_EXIST = 79,            // 79 A client commuter code already exists in the local store.

		/// <summary>
		/// 80 has no member.
		/// </summary>
		VLS_COMMUTER_CODE_ALREADY_EXIST = 81,     // 81 A client commuter code already exists in the license server. To modify the client parameters, uninstall and reinstall or reissue the code.
		VLS_SERVER_SYNC_IN_PROGRESS = 82,			// 82 Licensing system is currently reconciling lock tags.
		VLS_REMOTE_CHECKOUT  = 83,				// 83 Remote checkouts are not supported if the application uses a commuter license.

		VLS_UNABLE_TO_INSTALL_COMMUTER_CODE = 84,	// 84 Error installing commuter code.
		VLS_UNABLE_TO_GET_MACHINE_ID_STRING = 85,	// 85 Cannot get lock tag from the client machine.
		VLS_INVALID_MACHINEID_STR = 86,			// 86 Invalid lock tag.
		VLS_EXCEEDS_LICENSE_LIFE = 87,            // 87 The specified expiration date exceeds the license term.
		VLS_TERMINAL_SERVER_FOUND = 88,           // 88 A terminal server or 32 bit app running in a terminal server is detected. Thus, checkout is blocked.
		VLS_NOT_APPROPRIATE_LIBRARY = 89,			// 89 The library contained in the transaction code does not meet the requirements of the product.
		/// <summary>
		/// Same value, 89, as VLS_NOT_APPROPRIATE_LIBRARY, so the two names are aliases. A switch
		/// cannot list both as case labels, and ToString on 89 may return either name. Compare
		/// numbers, not names.
		/// </summary>
		VLS_NOT_SUPPORTED_IN_NET_ONLY_MODE = 89,	// 89 The setting, 'license administration is forbidden for a client node', is not supported by this library.
		VLS_INVALID_FILETYPE = 90,				// 90 Not an object library.
		VLS_NOT_SUPPORTED = 91,					// 91 License capability is not supported by the library.
		VLS_INVALID_LICENSE = 92,                 // 92 Unrecoverable license code.
		VLS_DUPLICATE_LICENSE = 93,				// 93 Attempting to install the same license to different product.
		VLS_INSUFFICIENT_USER_CAPACITY = 94,	 	// 94 Cannot activate a new user group.
		VLS_TEAM_LIMIT_EXHAUSTED = 95,			// 95 No more capacity to add a new team.
		VLS_INSUFFICIENT_TEAM_CAPACITY = 96,		// 96 Not enough team capacity in license.
        VLS_CANNOT_DELETE_UPGRADED_LIC = 97,	    // 97 Cannot delete upgraded license(s).
		VLS_UPGRADE_NOT_ALLOWED = 98,				// 98 Product must be fully authorized before performing upgrades.
		VLS_FEATURE_MARKED_FOR_DELETION = 99,		// 99 Product is marked for deletion.
        /// <summary>
        /// 100 has no member.
        /// </summary>
        VLS_TEAM_EXCLUDED = 101,					// 101 Team is in the exclude list.
		VLS_NETWORK_SRVR = 102,					// 102 Forbidden to use a floating license to authorize a remote server.
        VLS_PERPETUAL_LICENSE = 103,				// 103 This is a perpetual license.
        VLS_COMMUTER_CHECKOUT = 104,               // 104 Checked out with a commuter license.
		VLS_REVOKE_ERR_NO_FEATURE = 105,            // 105 Non-existent product ID.
		VLS_REVOKE_ERR_CORRUPT_MESSAGE = 106,	    // 106 Malformed authorization to revoke.
		VLS_REVOKE_ERR_OUT_VALID_RANGE = 107,	    // 107 Value of the licenses to revoke is out of the valid range (>=0 & <=Max).
		VLS_REVOKE_ERR_MD5_PLUGIN_LOAD_FAIL = 108, // 108 MD5 library error.
		VLS_REVOKE_ERR_MD5_PLUGIN_EXEC_FAIL = 109, // 109 MD5 encryption error.
		VLS_REVOKE_ERR_INSUFFICIENT_FEATURE_LICENSES = 110, // 110 Revoke amount exceeds number of available units.
		VLS_REVOKE_ERR_INSUFFICIENT_DEFAULT_GROUP = 111, // 111 Revoke request exceeds capacity license allowance in the default group.
		VLS_REVOKE_ERR_INSUFFICIENT_FREE_IN_DEFAULT = 112, // 112 Revoke request exceeds capacity license allowance.
		VLS_REVOKE_ERR_INVALID_SESSION_ID = 113,   // 113 Invalid authorization code.
		VLS_REVOKE_ERR_INVALID_PASSWORD = 114,     // 114 Invalid password.
        VLS_REVOKE_ERR_INTERNAL_SERVER = 115,	    // 115 Internal error.
        VLS_REVOKE_ERR_INFINITE_GRP_DIST = 116,    // 116 Cannot move a perpetual license to the default license group.
		VLS_REVOKE_ERR_INFINITE_LIC_IN_USE = 117,  // 117 Cannot move a perpetual license which is checked out.
		VLS_REVOKE_ERR_INFINITE_LIC_FINITE_REQ = 118,  // 118 Cannot move a finite license into a perpetual license.
		VLS_REVOKE_ERR_TICKET_GENERATION = 119,    // 119 Internal code generation error.
		VLS_REVOKE_ERR_CODGEN_VERSION_UNSUPPORTED = 120, // 120 Unsupported code generator version.
		VLS_REVOKE_ERR_RDNT_LIC_UNSUPPORED = 121,  // 121 Secondary license servers must be disabled in the license before performing this operation.
		VLS_REVOKE_ERR_CAPACITY_LIC_UNSUPPORED = 122,  // 122 This version of the library does not support this action. Upgrade to the latest version.
		VLS_REVOKE_ERR_UNEXPECTED_AUTH_CHLG_PKT = 123,  // 123 Entering products from different vendors is not supported. Add only one license transaction code at a time.
		VLS_REVOKE_ERR_TRIAL_LIC_UNSUPPORED = 124,// 124 This version of the library does not support this action for demo license. Upgrade to the latest version.
		VLS_REQUIRED_LOCK_FIELDS_NOT_FOUND = 125,  // 125 Required fields not found.
		VLS_NOT_ENOUGH_LOCK_FIELDS = 126,	        // 126 Not enough fields to generate a lock code.
		VLS_REMOTE_CHECKOUT_NOT_ALLOWED_FOR_PERPETUAL = 127,   // 127 Remote checkout is not allowed for perpetual license.
		VLS_GRACE_LIC_INSTALL_FAIL = 128,	        // 128 License installation failed because of license format error.
		VLS_NOT_SUPPORTED_IN_NONET_LIBRARY = 129,  // 129 Not supported when license administration and checkouts are not allowed on the same process.
		/// <summary>
		/// Alias of VLS_NOT_SUPPORTED_IN_NONET_LIBRARY, both 129. Treat them as one status in
		/// switches and in name lookups.
		/// </summary>
		VLS_NOT_SUPPORTED_IN_NONET_MODE = 129,     // This operation is not supported if checkouts and license management are not allowed in the same process
		VLS_NO_ACTIVE_HANDLE = 130,				// 130 No active transaction handle was found.
		VLS_LIBRARY_NOT_INITIALIZED = 131,			// 131 License system has not been initialized. Initialize by calling VLS_InitApp.
		VLS_LIBRARY_ALREADY_INITIALIZED = 132,	    // 132 License system has already been initialized.
		VLS_RESOURCE_LOCK_FAILURE = 133,			// 133 Internal failure.
		VLS_INSTALL_STORE_NOT_SET = 134,			// 134 License storage not specified.
		VLS_NO_MORE_LICENSE_STORES = 135,			// 135 No more storage locations.
		VLS_NO_SUCH_LICENSE_STORE = 136,			// 136 Nonexistent storage.
/// <summary>
/// From here the values run without gaps up to 188.
/// </summary>
VLS_LICENSE_STORE_FULL = 137,               // 137 No free storage locations.
VLS_STORE_SIZE_TOO_SMALL = 138,			// 138 Defined user license storage size is too small.
VLS_NO_MORE_LICENSES = 139,				// 139 No more licenses.
VLS_NO_SUCH_LICENSE = 140,					// 140 Nonexistent license index.
VLS_LICENSE_IN_USE = 141,					// 141 Product has been authorized - remove any checked out users.
VLS_SET_LICENSE_PRECEDENCE_FAILED = 142,		// 142 Failure setting precedence.
VLS_STORE_ACCESS_ERROR = 143,				// 143 Error accessing storage location.
VLS_STORE_DATA_INCONSISTENT = 144,			// 144 Storage data inconsistent.
VLS_STORE_OPEN_ERROR = 145,                // 145 Cannot open data storage location.
VLS_LICENSE_STORE_QUERY_FAILED = 146,		// 146 Cannot query license storage location.
VLS_LOCK_SELECTOR_INVALID = 147,			// 147 Invalid criteria set for node-locked licensing.
VLS_LOCK_CODE_NOT_SUPPORTED = 148,			// 148 Specified criteria not available for node locking.
VLS_LOCK_CODE_VER_INVALID = 149,           // 149 Operating system version does not match.
VLS_LOCK_CODE_INVALID = 150,	            // 150 Invalid number of lock criteria specified.
VLS_NO_AVAILABLE_MACHINE_ID = 151,	        // 151 Cannot determine machine id.
VLS_CODE_GENERATOR_LIBRARY_FAILED = 152,	// 152 Could not load support library.
VLS_TRIAL_LIC_DATA_ACCESS_ERROR = 153,     // 153 Data error - trial maintenance.
VLS_TRIAL_LIC_DATA_INCONSISTENT = 154,	    // 154 Data inconsistency.
VLS_TRIAL_LIC_DATE_RESTRICTED = 155,	    // 155 Clock tampering.
VLS_TRIAL_LIC_NOT_ACTIVATED = 156,         // 156 Trial mode has not been activated.
VLS_CALL_SEQUENCE_ERROR = 157,				// 157 Error in library function calling sequence.
VLS_RECORD_NOT_FOUND = 158,                // 158 Record number not found.
VLS_NO_MORE_RECORDS = 159,					// 159 No more records.
VLS_LICENSE_NOT_PROCESSED = 160,			// 160 Invalid license
VLS_CONFIGURATION_NOT_ALLOWED = 161,		// 161 Not allowed - persistence has been set up.
VLS_EXCEEDS_MAX_SIZE = 162,				// 162 Entry is too long.
VLS_VALUE_OUT_OF_RANGE = 163,				// 163 Invalid input parameter.
VLS_PERSISTENCE_CONFIGURATION_ERROR = 164,	// 164 Cannot setup persistence.
VLS_NONET_LIBRARY = 165,					// 165 Configuration not supported in this version.
VLS_STORE_ALREADY_EXISTS = 166,			// 166 API called twice - no configuration can be changed.
VLS_BACKUP_CONFIGURATION_ERROR = 167,		// 167 Cannot setup user license backup file.
VLS_RECORD_CORRUPT = 168,                  // 168 Corrupted record.
VLS_LICENSE_RECORD_EMPTY = 169,			// 169 No license has been installed.
VLS_SAVE_LICENSE_FILE_WRITE_ERROR = 170,	// 170 Error saving license to path specified.
VLS_SAVE_LICENSE_FILE_ALREADY_EXISTS = 171,// 171 License file already in specified path.
VLS_PERSISTENCE_STORE_FULL = 172,			// 172 Persistence configuration is full.
VLS_CLEAN_REPAIR_NOT_REQUIRED = 173,	 	// 173 Normal user license location - no repair required.
VLS_CLEAN_REPAIR_ATTEMPTED = 174,			// 174 Cannot repair - primary storage ok.
VLS_CLEAN_NOT_RECOVERABLE = 175,			// 175 License clean/repair not possible.
VLS_CLEAN_WRONG_FILE = 176,				// 176 Repair attempted with wrong backup.
VLS_CLEAN_REPAIR_FAIL = 177,               // 177 License clean/repair failed.
VLS_CLEAN_REPAIR_COMPLETE_LOSS = 178,      // 178 License clean/repair lost all licenses.
VLS_CLEAN_REPAIR_WITH_LOSS = 179,			// 179 License clean/repair lost some licenses.
VLS_LICENSE_NOT_LOCKED = 180,				// 180 License is not locked.
VLS_LICENSE_NOT_EXPIRED_AND_HAS_VALID_LOCK_CODE = 181,  // 181 License has a valid lock and has not expired.
VLS_LOCK_CODE_MISMATCH = 182,				// 182 Lock code mismatch.
VLS_HANDLER_ALREADY_REGISTERED = 183,		// 183 Handler already registered.
VLS_NON_TRIAL_LICENSE = 184,				// 184 Open and primary license files have different fingerprints.
VLS_ADD_LIC_CANCELLED_BY_USER = 185,		// 185 Licensing cancelled by user.
VLS_NO_UPDATE_REQUIRED = 186,				// 186 Update not needed for this product.
VLS_LICENSE_ALREADY_REVOKED = 187,			// 187 license has been revoked already.

VLS_LICENSE_START_DATE_NOT_REACHED = 188,	// 188 license start date not reached.

/// <summary>
/// 189 to 192 have no members; casting those numbers gives unnamed values.
/// </summary>
VLS_REHOST_BUFFER_TOO_SMALL = 193,			// 193: The output buffer size is too small to hold the generated rehost code.
VLS_REHOST_BUFFER_TOO_SMALL_UNEXPECTED = 194,	// 194: The output buffer size is too small. This is an unexpected error.
VLS_REHOST_PARAMETERS_ERROR = 195,			// 195: Error in parameters. One or more parameters is incorrect.
VLS_REHOST_UNSUPPORTED_ALGO = 196,			// 196: Unsupported algorithm for the operation.
VLS_REHOST_INVALID_DATA_FORMAT = 197,		// 197: Invalid data format.
VLS_REHOST_INVALID_REQUEST_DATA = 198,		// 198: The request code has incorrect data or contains garbage.
VLS_REHOST_UNSUPPORTED_OPERATION_TYPE = 199,	// 199: The request code has an unknown operation type.
VLS_REHOST_ALLOCATE_MEMORY_FAILURE = 200,		// 200: Memory allocation failed.
VLS_REHOST_TAG_NOT_FOUND = 201,				// 201: A lock tag required for the library's operation was not found in the request code.
VLS_REHOST_DIFFERENT_LOCK_INFO = 202,			// 202: The request code (or requestor machine's information) has changed.
VLS_REHOST_LICENSE_IN_USE = 203,				// 203: The license being rehosted is currently in use.
VLS_REHOST_UNEXPECTED_ERROR = 204,			// 204: An unknown or unexpected error occurred.
VLS_REHOST_HAVE_BEEN_REVOKED_BEFORE = 205,	// 205: License has been revoked during rehost previously.
VLS_REHOST_REVOKE_OVER_TOTAL = 206,			// 206: License to be revoked exceed license total.
VLS_REHOST_LICENSE_EXIST = 207,				// 207: License to be rehosted has been existed in the target license storage.
VLS_REHOST_CANCELED_BY_USER = 208,			// 208: License rehost operation has been canceled by user.
VLS_REHOST_STATUS_NOT_DEFINED = 209,			// 209: The operation has not been defined.
VLS_GRACE_CODE_LENGTH_OVERFLOW_ERROR = 210,	// 210: Grace has been set too large. Number of maximum characters has been reached.

VLS_ERROR_NO_MORE_ITEMS = 211,				// 211: Reaches beyond the end of the data.
/// <summary>
/// Shares 211 with VLS_ERROR_NO_MORE_ITEMS. A returned 211 cannot be told apart by its enum name,
/// only by which call produced it.
/// </summary>
VLS_ERROR_NO_MORE_FINGERPRINT_VALUE = 211,	// 211: No more fingerprint value in this file.

VLS_ERROR_FILE_NOT_FOUND = 212,				// 212: The specified file could not be found.
/// <summary>
/// Shares 212 with VLS_ERROR_FILE_NOT_FOUND, with the same aliasing rule as 211.
/// </summary>
VLS_ERROR_FINGERPRINT_VALUE_NOT_FOUND = 212,	// 212: Fingerprint value not found.

VLS_LICENSE_DELETION_NOT_ALLOWED = 213,		// 213: License deletion not allowed in the file.
VLS_CAPACITY_MISMATCH = 214,				// 214: Capacity and activation count do not match.
VLS_EXPIRED_COMMUTER_CODE = 215,			// 215: Expired commuter code.
VLS_COMMUTER_CODE_DATE_RESTRICTED = 216,		// 216: This product is selling commuter licenses that expired at the recorded date in the record.
VLS_NEW_RECORD_FOUND = 217,					// 217: A new record has been found.
VLS_NO_RECORDS_FOUND = 218,					// 218: No such records found.
VLS_OPERATION_NOT_SUCCESSFUL = 219,			// 219: Operation was not successful.
VLS_ERROR_READING_SERVER_CONFIG_FILE = 220,	// 220: Unable to locate/read the server configuration file.
VLS_CHECKOUT_NOT_ALLOWED_FROM_NONPRIMARY_LEADER = 221, // 221: The license server is not configured as primary server.
VLS_REHOST_LIC_VERSION_NOT_SUPPORTED = 222,				// 222: Libarary does not support rehost algorithm.
VLS_USAGE_FILE_TAMPERED = 223,				// 223: Usage tracking file is tampered.
VLS_NO_MATCH_FOUND = 224,					// 224: No matching record found in the source store.
VLS_INVALID_TCPIP_VERSION = 225,				// 225: Invalid TCP/IP version is detected. Only explicit IPv4 or IPv6 is supoorted.
VLS_VIRTUAL_MACHINE_IS_DETECTED = 226,		// 226: A virtual machine is used by this application which is not allowed.
VLS_GRACE_LIC_TIME_TAMPER_INIT_FAIL = 227,	// 227: Grace mode initialization failed due to tampering.
VLS_REVOKE_LIC_DATA_INCONSISTENT = 228,		// 228: License revoke data inconsistency detected.
VLS_TOO_MANY_OPERATIONS_IN_SINGLE_PT = 229,	 // 229: Too many revoke or rehost operations in single PT.
VLS_PT_ALREADY_EXECUTED_FOR_THIS_OPERATION = 230,	// 230: PT has already been executed once before for this operation.
VLS_PT_VENDOR_ID_MISMATCH = 231,			    // 231: VendorId in PT does not match existing vendor id.
VLS_REVOKE_EXPIRED_LIC_FOUND = 232,			// 232: Cannot revoke license when time tampering is detected.
VLS_COMMUTER_CHECKOUT_NOT_ALLOWED = 233,		// 233: License is in use by Commuter in another server. Client checkout is disabled by primary server.
VLS_RDP_SESSION_FOUND = 234,				// 234: RDP session found.
VLS_NOT_ENOUGH_COMMUTER_KEYS_FOR_DURATION = 235,		// 235: Not enough commuter keys available for the duration.
	}

    #endregion enum LicensingCode
}

namespace MeldaZa.CoreAssets.Licensing.UI.Views
{
	#region enum LicenseType

	/// <summary>
	/// Standalone is zero, so an unset license type reads as Standalone.
	/// </summary>
	internal enum LicenseType
	{
		Standalone,
		Network
	}

	#endregion enum LicenseType
}
