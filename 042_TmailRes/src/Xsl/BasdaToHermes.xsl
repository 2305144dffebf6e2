<?xml version="1.0" encoding="utf-8"?>
<!-- A BASDA eBIS-XML Invoice or Order received from a trading partner into a Hermes message. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:template match="/Invoice | /Order">
    <Hermes>
      <Message Type="{local-name()}" Reference="{InvoiceReferences/SuppliersInvoiceNumber | OrderReferences/BuyersOrderNumber}"
               Date="{InvoiceDate | OrderDate}"
               OrderNumber="{InvoiceReferences/BuyersOrderNumber | OrderReferences/BuyersOrderNumber}">
        <From Name="{Supplier/Party}" Email="{Supplier/Contact/EMail}"/>
        <To Account="{Buyer/BuyerReferences/SuppliersCodeForBuyer}" Name="{Buyer/Party}" Email="{Buyer/Contact/EMail}"/>
        <xsl:for-each select="InvoiceLine | OrderLine">
          <Line No="{LineNumber}" ProductCode="{Product/SuppliersProductCode}" BuyerProductCode="{Product/BuyersProductCode}"
                Description="{Product/Description}" Quantity="{Quantity/Amount}" UnitPrice="{Price/UnitPrice}"
                Net="{LineTotal}" TaxCode="{LineTax/TaxRate/@Code}" Tax="{LineTax/TaxValue}"/>
        </xsl:for-each>
        <Totals Net="{InvoiceTotal/LineValueTotal | OrderTotal/GoodsValue}" Tax="{*/TaxTotal}" Gross="{*/GrossPaymentTotal}"/>
      </Message>
    </Hermes>
  </xsl:template>
</xsl:stylesheet>
