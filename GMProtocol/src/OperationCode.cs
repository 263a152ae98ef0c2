namespace GMProtocol
{
	/// <summary>
	/// One code per operation, named as the client's handler names it. Values are fixed, so a new
	/// operation goes at the end.
	/// </summary>
	public enum OperationCode : byte
	{
		k_password_login = 0,
		k_guest_login = 1,
		k_online_change_name = 2,
		k_online_change_facetype = 3,
		k_online_change_email = 4,
		k_online_change_email_verify = 5,
		k_online_change_password = 6,
		k_online_change_password_verify = 7,
		k_online_guest_bind_password = 8,
		k_send_game_support_mail = 9,
		k_get_client_account_package = 10,
		k_get_today_awards = 11,
		k_get_skillcard_box_package = 12,
		k_use_skillcard = 13,
		k_get_collectitem_box_package = 14,
		k_exchange_collectitem = 15,
		k_get_friend_list_package = 16,
		k_get_invite_list_package = 17,
		k_get_recommend_list_package = 18,
		k_send_invite_friend_asking = 19,
		k_accepte_invite_friend_asking = 20,
		k_deny_invite_friend_asking = 21,
		k_delete_friend = 22,
		k_gift_ap_to_friend = 23,
		k_get_playerface_shop = 24,
		k_exchange_playerface = 25,
		k_get_skillcard_shop = 26,
		k_exchange_skillcard = 27,
		GetPayStore = 28,
		BuyStoreItem = 29,
		GetStoreItemBoughtRecord = 30,
		EnterStage = 31,
		StagePassed = 32,
		StageFailed = 33
	}
}
