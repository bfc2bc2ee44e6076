/*
 * Two request models carry a wishlist line item and a wishlist order form, each with metadata as
 * lists of MetadataValue. Neither has methods; the MaxLength and StringLength attributes set the
 * length limits that data-annotation validation checks when the models are bound.
 */
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.UserApis.Models
{
    public class WishlistLineItemRequestModel
    {
        public virtual Guid LineItemId { get; set; }

        public virtual string Description { get; set; }

        [MaxLength(50)]
        public virtual string ItemId { get; set; }

        [MaxLength(255)]
        public virtual string ItemName { get; set; }

        [MaxLength(500)]
        public virtual string ItemDescription { get; set; }

        /// <summary>
        /// New instances start with this fixed unit string unless a caller sets another value.
        /// </summary>
        public virtual string Unit { get; set; } = "tháng";

        /// <summary>
        /// Defaults to one unit; being a double, fractional quantities are accepted.
        /// </summary>
        public virtual double Quantity { get; set; } = 1;

        public virtual List<MetadataValue> MetadataContentObjs { get; set; }
    }

    public class WishlistOrderFormRequestModel
    {
        public Guid OrderFormId { get; set; }

        [StringLength(30)]
        public string Type { get; set; }

        /// <summary>
        /// Tên đơn hàng
        /// </summary>
        [StringLength(30)]
        public string Name { get; set; }

        /// <summary>
        /// Metadata cấu hình
        /// </summary>
        public List<MetadataValue> MetadataObjs { get; set; }

        /// <summary>
        /// Nội dung đăng ký
        /// </summary>
        public List<MetadataValue> MetadataContentObjs { get; set; }

        /// <summary>
        /// Kiểu nội dung đăng ký
        /// </summary>
        public string MetaContentType { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays distinct from an explicit false.
        /// </summary>
        public bool? IsSync { get; set; }
    }
}
