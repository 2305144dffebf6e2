<?xml version="1.0" encoding="utf-8"?>
<!-- A BASDA eBIS-XML Invoice shown as an HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/Invoice">
    <html><body>
      <h2>Invoice&#160;<xsl:value-of select="InvoiceReferences/SuppliersInvoiceNumber"/></h2>
      <p>Date: <xsl:value-of select="InvoiceDate"/><br/>From: <xsl:value-of select="Supplier/Party"/><br/>To: <xsl:value-of select="Buyer/Party"/></p>
      <table border="1">
        <tr><th>Line</th><th>Product code</th><th>Your code</th><th>Description</th><th>Quantity</th><th>Unit price</th><th>Total</th></tr>
        <xsl:for-each select="InvoiceLine">
          <tr><td><xsl:value-of select="LineNumber"/></td><td><xsl:value-of select="Product/SuppliersProductCode"/></td>
            <td><xsl:value-of select="Product/BuyersProductCode"/></td><td><xsl:value-of select="Product/Description"/></td>
            <td><xsl:value-of select="Quantity/Amount"/></td><td><xsl:value-of select="Price/UnitPrice"/></td><td><xsl:value-of select="LineTotal"/></td></tr>
        </xsl:for-each>
      </table>
      <p>Net: <xsl:value-of select="InvoiceTotal/LineValueTotal"/><br/>VAT: <xsl:value-of select="InvoiceTotal/TaxTotal"/><br/>Total: <xsl:value-of select="InvoiceTotal/GrossPaymentTotal"/></p>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
