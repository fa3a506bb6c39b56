/*
 * Payload bodies for the postbox list, send and receive requests. ReqPostboxRecvPost carries
 * post_no_list alongside a separate post_no_count, and the list starts null, so the caller sets
 * both.
 */
using System;
using System.Collections.Generic;
using WebSharedLib.Entity;

namespace WebSharedLib.PacketContent
{
    public class ReqPostboxList
    {
        public string PubID;
		public int DBNo;
    }

    public class ReqPostboxSendPost
    {
        public string recv_pub_id;
        public string send_pub_id;
        public int  send_pc_level;
        public string post_code;
        public string item_type_flag;
        public int item_code;
        public int item_cnt;
        public string tran_code;
        public string memo;
        public DateTime exp_time;
    }

    public class ReqPostboxRecvPost
    {
        public string pub_id;
        public int post_no_count;
        public List<long> post_no_list;
    }
}
