<?xml version="1.0" encoding="utf-8"?>
<!-- A transaction of the accounts program into a Hermes message, the form Transaction Email
     keeps and sends (Message: type, references, parties, lines, totals as attributes). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:template match="/Transaction">
    <Hermes>
      <Message Type="{@Type}" Reference="{Reference}" Date="{Date}" OrderNumber="{OrderNumber}">
        <From Name="{Supplier/Name}" Email="{Supplier/Email}"/>
        <To Account="{Customer/AccountRef}" Name="{Customer/Name}" Email="{Customer/Email}"/>
        <xsl:for-each select="Lines/Line">
          <Line No="{position()}" ProductCode="{ProductCode}" BuyerProductCode="{CustomerProductCode}" Description="{Description}"
                Quantity="{Quantity}" UnitPrice="{UnitPrice}" Net="{NetAmount}" TaxCode="{TaxCode}" Tax="{TaxAmount}"/>
        </xsl:for-each>
        <Totals Net="{NetTotal}" Tax="{TaxTotal}" Gross="{GrossTotal}"/>
      </Message>
    </Hermes>
  </xsl:template>
</xsl:stylesheet>
